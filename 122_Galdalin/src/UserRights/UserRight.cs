/*
 * Decodes a group's packed permission bytes into typed rights. RightsBuilder reads one 32-bit word
 * per category from a 32-byte array, at an offset set by the category's enum value, and turns each
 * right listed for that category into a UserRightValue by testing its bit. The resulting
 * UserCategoryRights go to GroupRights, which finds a category by Id and wraps it in the matching
 * typed class on each property read, or checks one right directly through Check. Rights are
 * matched by numeric value, so names that share a value are interchangeable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;


namespace UserRights
{
    /// <summary>
    /// Each member is one bit inside its category's 32-bit word, and values repeat across
    /// categories: StaffClassCreate, NotesToolbar, KCContentAddRemove and LFRCreate are all 0x01.
    /// Because enum equality compares these numbers, any alias finds the same decoded entry. A
    /// combination such as 0x03 is not a defined value and fails IsDefined.
    /// </summary>
    public enum FunctionalRights { 
        NotesToolbar = 0x01,
        KCToolbar = 0x02,
        StaffClassCreate = 0x01,
        StaffClassModify = 0x02,
        StaffClassDelete = 0x04,                        
        StaffClassAdd = 0x08,
        StaffMemberCreate = 0x10,
        StaffMemberModify = 0x20,
        StaffMemberDelete = 0x40,
        StaffMemberAdd = 0x80,
        StaffCFRCreate = 0x100,                
        BinderReceivePackage = 0x0400,
        BinderBackup = 0x0800,
        BinderRestore = 0x1000,
        BinderOverrideDCD = 0x2000,
        BinderOverrideBRP = 0x4000,
        BinderPDF = 0x8000,
        WPAssign = 0x8000,
        WPCreateTBTemplate = 0x010000,
        WPCreateTB = 0x020000,
        WPMove = 0x040000,
        WPUnlock = 0x080000,
        WPFreeze = 0x100000,
        WPUnfreeze = 0x200000,
        WPEmptyAllWPsInTrash = 0x400000,
        WPDeleteAfterDCD = 0x800000,
        WPKTAcceptRejectChange = 0x1000000,
        WPKTKeepAnswerComment = 0x2000000,
        NotesClear = 0x8,
        NotesClearOthers = 0x10,
        NotesDeleteOwn = 0x20,
        NotesDeleteClearOthers = 0x40,
        NotesDeleteUnclearedOthers = 0x80,
        NotesKCDiagDelete = 0x100,
        KCContentAddRemove = 0x1,
        KCContentRelease = 0x2,
        KCContentInsert = 0x4,
        KCKeepPSSignoff = 0x8,
        KCAcceptRejectContent = 0x10,
        KCOverrideResponses = 0x20,
        KCDeleteUPSSignoff = 0x80,
        LFRCreate = 0x1,
        LFRModify = 0x2,
        LFRDelete = 0x4,
        LFRUploadOtherUser = 0x8,
        LFRHighPrecedence = 0x10
    }

    /// <summary>
    /// The order matters because RightsBuilder multiplies the value by four to find the category's
    /// bytes: Staff starts at byte 0, Binder (3) at byte 12, and KC (7) at byte 28. Toolbar, value
    /// 8, has no list in the builder and no word in the 32-byte input.
    /// </summary>
    public enum FunctionalRightCategory {
        Staff,
        FileRoom,
        Client,
        Binder,
        WP,
        Note,
        SignOff,
        KC,
        Toolbar
    }


    /// <summary>
    /// Stores one group's decoded categories and answers permission queries against them by
    /// category Id.
    /// </summary>
    public class GroupRights : IFormattable
    {
        private readonly List<UserCategoryRights> _categories = new List<UserCategoryRights>();

        public GroupRights (int id, List<UserCategoryRights> categoryRightsList)
        {
            if(categoryRightsList == null)
            {
                throw new ArgumentNullException("categoryRightsList");
            }

            Id = id;
            // Copying into the private list keeps later changes to the caller's list from reaching
            // this group. An empty list is accepted, and duplicates are kept, with lookups using
            // the first match.
            _categories.AddRange(categoryRightsList);
        }

        public int Id { get; private set; }

        /// <summary>
        /// Each read builds a new wrapper from the first Staff entry. With no Staff entry the
        /// wrapper receives null and throws ArgumentNullException, and a wrong entry count throws
        /// ArgumentException. The other category properties below behave the same way.
        /// </summary>
        public StaffCategoryRights StaffRights
        {
            get
            {
                return new StaffCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Staff));
            }
        }
        public FileRoomCategoryRights FileRoomRights
        {
            get
            {
                return new FileRoomCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.FileRoom));
            }
        }
        public ClientCategoryRights ClientRights
        {
            get
            {
                return new ClientCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Client));
            }
        }
        public BinderCategoryRights BinderRights
        {
            get
            {
                return new BinderCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Binder));
            }
        }
        public WorkPaperCategoryRights WorkpaperRights
        {
            get
            {
                return new WorkPaperCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.WP));
            }
        }
        public NoteCategoryRights NoteRights
        {
            get
            {
                return new NoteCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Note));
            }
        }
        public SignOffCategoryRights SignOffRights
        {
            get
            {
                return new SignOffCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.SignOff));
            }
        }
        public KCCategoryRights KCRights
        {
            get
            {
                return new KCCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.KC));
            }
        }

        /// <summary>
        /// Returns false when the category is absent. When it is present, the result comes from
        /// IsAllowed, which throws for an undefined right or for a value the category lacks.
        /// Because values are compared, Check(Note, NotesClear) finds the entry stored as
        /// StaffClassAdd (0x8).
        /// </summary>
        public bool Check(FunctionalRightCategory category, FunctionalRights right)
        {
            var r = _categories.FirstOrDefault(c => c.Id == category);
            return r != null && r.IsAllowed(right);
        }
        /// <summary>
        /// Multiple-line description of class members
        /// </summary>
        /// <returns>string represesentaion of class members</returns>
        private string FullDiagnosticString()
        {
            StringBuilder toStringBuilder = new StringBuilder(500);

            toStringBuilder.AppendLine("GroupRights");
            toStringBuilder.AppendLine("Id: " + Id);
            toStringBuilder.AppendLine("Category Rights:");
            foreach (var categoryRights in _categories)
            {
                // Format "F" makes each category list every one of its UserRightValue entries, so
                // the dump shows every decoded right.
                toStringBuilder.AppendLine(categoryRights.ToString("F", null));
            }
            toStringBuilder.AppendLine();

            string returnValue = toStringBuilder.ToString();

            toStringBuilder.Clear();
            toStringBuilder.Length = 0;

            return returnValue;
        }
        /// <summary>
        /// Passes a null format, so this yields the default object text and never the dump.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// A null or blank format returns the default object text. Only "f", "F" and "Full",
        /// matched case-sensitively, produce the multi-line dump; any other format also falls back
        /// to the default.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format))
            {
                return base.ToString();
            }

            var fullFormatList = new List<string> { "f", "F", "Full" };
            if (fullFormatList.Contains(format))
            {
                return FullDiagnosticString();
            }
            return base.ToString();
        }

    }
 
    /// <summary>
    /// Decodes packed bytes into rights using a fixed table of which rights each category carries.
    /// Each list's size equals the entry count the matching typed wrapper demands, so a change to a
    /// list must be matched in that wrapper.
    /// </summary>
    public class RightsBuilder : IRightsBuilder
    {
        /// <summary>
        /// Each category occupies one 32-bit word, read by BitConverter in the machine's byte
        /// order.
        /// </summary>
        public const int CategoryWordSizeInBytes = 4;
        /// <summary>
        /// Maps each decodable category to its rights list. Its key count sets the required input
        /// length: eight keys times four bytes, or 32.
        /// </summary>
        private readonly Dictionary<FunctionalRightCategory, List<FunctionalRights>> _categoryRights = new Dictionary<FunctionalRightCategory, List<FunctionalRights>>();

        private readonly List<FunctionalRights> _clientCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete 
            };

        private readonly List<FunctionalRights> _fileRoomCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete 
            };
        private readonly List<FunctionalRights> _staffCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd,
                FunctionalRights.StaffMemberCreate,
                FunctionalRights.StaffMemberModify,
                FunctionalRights.StaffMemberDelete,
                FunctionalRights.StaffMemberAdd,
                FunctionalRights.StaffCFRCreate,
            };
        /// <summary>
        /// Holds bits 0x001–0x100 followed by 0x400–0x8000; bit 0x200 is not read for Binder.
        /// </summary>
        private readonly List<FunctionalRights> _binderCateogryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd,
                FunctionalRights.StaffMemberCreate,
                FunctionalRights.StaffMemberModify,
                FunctionalRights.StaffMemberDelete,
                FunctionalRights.StaffMemberAdd,
                FunctionalRights.StaffCFRCreate,
                FunctionalRights.BinderReceivePackage,
                FunctionalRights.BinderBackup,
                FunctionalRights.BinderRestore,
                FunctionalRights.BinderOverrideDCD,
                FunctionalRights.BinderOverrideBRP,
                FunctionalRights.BinderPDF
            };
        /// <summary>
        /// Holds twenty-four rights from 0x01 up to 0x2000000, the highest bit any list reads,
        /// which still fits in a positive int.
        /// </summary>
        private readonly List<FunctionalRights> _workpaperCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate, 
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd,
                FunctionalRights.StaffMemberCreate, 
                FunctionalRights.StaffMemberModify,
                FunctionalRights.StaffMemberDelete,
                FunctionalRights.StaffMemberAdd, 
                FunctionalRights.StaffCFRCreate,
                FunctionalRights.BinderReceivePackage,
                FunctionalRights.BinderBackup,
                FunctionalRights.BinderRestore,
                FunctionalRights.BinderOverrideDCD,
                FunctionalRights.BinderOverrideBRP, 
                FunctionalRights.BinderPDF,
                FunctionalRights.WPCreateTBTemplate, 
                FunctionalRights.WPCreateTB,
                FunctionalRights.WPMove,
                FunctionalRights.WPUnlock, 
                FunctionalRights.WPFreeze, 
                FunctionalRights.WPUnfreeze, 
                FunctionalRights.WPEmptyAllWPsInTrash,
                FunctionalRights.WPDeleteAfterDCD,
                FunctionalRights.WPKTAcceptRejectChange, 
                FunctionalRights.WPKTKeepAnswerComment
            };
        private readonly List<FunctionalRights> _noteCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd,
                FunctionalRights.StaffMemberCreate,
                FunctionalRights.StaffMemberModify,
                FunctionalRights.StaffMemberDelete,
                FunctionalRights.StaffMemberAdd,
                FunctionalRights.StaffCFRCreate
            };
        private readonly List<FunctionalRights> _signOffCategoryRightsList = new List<FunctionalRights>
            {
               FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd
            };
        private readonly List<FunctionalRights> _kcCategoryRightsList = new List<FunctionalRights>
            {
                FunctionalRights.StaffClassCreate,
                FunctionalRights.StaffClassModify,
                FunctionalRights.StaffClassDelete,
                FunctionalRights.StaffClassAdd,
                FunctionalRights.StaffMemberCreate,
                FunctionalRights.StaffMemberModify,
                FunctionalRights.StaffMemberDelete
            };

        /// <summary>
        /// Registers the eight categories. Toolbar is left out, so BuildGroupRights never decodes
        /// it and GroupRights holds no Toolbar entry.
        /// </summary>
        public RightsBuilder ()
        {
            _categoryRights.Add(FunctionalRightCategory.Staff, _staffCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.FileRoom, _fileRoomCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.Client, _clientCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.Binder, _binderCateogryRightsList);
            _categoryRights.Add(FunctionalRightCategory.WP, _workpaperCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.Note, _noteCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.SignOff, _signOffCategoryRightsList);
            _categoryRights.Add(FunctionalRightCategory.KC, _kcCategoryRightsList);
        }
        /// <summary>
        /// Requires exactly one word per registered category, 32 bytes in all, laid out by
        /// FunctionalRightCategory value. The empty check only gives a distinct message; any other
        /// wrong length fails the third check.
        /// </summary>
        public GroupRights BuildGroupRights(int groupId, byte[] fromBytes)
        {
            if(fromBytes == null)
            {
                throw new ArgumentNullException("fromBytes");
            }
            if(fromBytes.Length < 1)
            {
                throw new ArgumentException("cannot be empty", "fromBytes");
            }
            if(fromBytes.Length != _categoryRights.Keys.Count * CategoryWordSizeInBytes )
            {
                throw new ArgumentException("fromBytes should be the same count as categories");
            }

            List<UserCategoryRights> categoryRightsList = new List<UserCategoryRights>();
            
            // Iteration order only fixes the order of categories inside GroupRights. Each
            // BuildRights call finds its own bytes from the category value and receives a fresh
            // list copy of the array.
            foreach (var c in _categoryRights.Keys)
            {
               UserCategoryRights categoryRight = BuildRights(c, fromBytes.ToList());
               categoryRightsList.Add(categoryRight);
            }
            return new GroupRights(groupId, categoryRightsList);
        }

        /// <summary>
        /// Reads the category's word, then tests every listed right against it. For Binder, the
        /// offset is 3 × 4 = 12, and bytes 05 08 00 00 on a little-endian machine give 0x805. That
        /// allows StaffClassCreate (0x1), StaffClassDelete (0x4) and BinderBackup (0x800) and
        /// denies the other twelve.
        /// </summary>
        public UserCategoryRights BuildRights(FunctionalRightCategory category, List<byte> fromBytes)
        {
            int tenativeStartByteIndex = (int)category * CategoryWordSizeInBytes;

            // The bytes are read before the category is looked up. If the list is too short for
            // the offset, as for Toolbar at byte 32 of a 32-byte input, BitConverter throws before
            // the message below is reached.
            int rights = BitConverter.ToInt32(fromBytes.Skip(tenativeStartByteIndex).Take(CategoryWordSizeInBytes).ToArray(), 0);
            List<FunctionalRights> definedRights;
            if(_categoryRights.TryGetValue(category, out definedRights) == false)
            {
                throw new Exception("could not extract category bytes from all bytes");
            }

            List<UserRightValue> userRightValues = new List<UserRightValue>();
            
            foreach (var fr in definedRights)
            {
                int frId = (int)fr;
                // Each right is a single bit, so this is true exactly when that bit is set; all
                // other bits in the word are ignored.
                bool value = (rights & frId) == frId;
                UserRightValue userRight = new UserRightValue(fr, value);
                userRightValues.Add(userRight);
            }

            return new UserCategoryRights(category, userRightValues);
        }

    }
}
