/*
 * Holds the rights of one group as a list of per-category rights, keyed by category id. Typed
 * accessors find one category and wrap it in its specific rights class, while Check answers a
 * category and right pair directly and returns false when the category is missing. The "F" format
 * gives a multi-line diagnostic dump of every category.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class GroupRights : IFormattable
    {
        private readonly List<UserCategoryRights> _categories;
        private int _id;

        public GroupRights(int id, List<UserCategoryRights> categoryRightsList)
        {
            if (categoryRightsList == null)
            {
                throw new ArgumentNullException($"{nameof(categoryRightsList)}");
            }

            // The group keeps its own list, so later adds or removes on the caller's list do not
            // change it; the category objects themselves are shared.
            _categories = new List<UserCategoryRights>();

            Id = id;
            _categories.AddRange(categoryRightsList);
        }

        public int Id
        {
            get => _id;
            private set => _id = value;
        }

        /// <summary>
        /// Every read creates a new wrapper. When no category matches, null is passed on, and for
        /// the wrappers shown here (FileRoom, KC, Note) that constructor throws
        /// ArgumentNullException.
        /// </summary>
        public StaffCategoryRights StaffRights =>
            new StaffCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Staff));

        public FileRoomCategoryRights FileRoomRights =>
            new FileRoomCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.FileRoom));

        public ClientCategoryRights ClientRights =>
            new ClientCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Client));

        public BinderCategoryRights BinderRights =>
            new BinderCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Binder));

        public WorkPaperCategoryRights WorkpaperRights =>
            new WorkPaperCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.WP));

        public NoteCategoryRights NoteRights =>
            new NoteCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.Note));

        public SignOffCategoryRights SignOffRights =>
            new SignOffCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.SignOff));
        
        public KCCategoryRights KCRights =>
            new KCCategoryRights(_categories.FirstOrDefault(c => c.Id == FunctionalRightCategory.KC));

        /// <summary>
        /// Only the first category with a matching id is consulted, so a duplicate category id
        /// later in the list is ignored.
        /// </summary>
        public bool Check(FunctionalRightCategory category, FunctionalRights right)
        {
            var categoryRights = _categories.FirstOrDefault(c => c.Id == category);
            return categoryRights != null && categoryRights.IsAllowed(right);
        }

        /// <summary>
        /// Builds a header, the Id, then each category formatted with "F", followed by one blank
        /// line.
        /// </summary>
        private string FullDiagnosticString()
        {
            var sb = new StringBuilder(500);
            sb.AppendLine("GroupRights");
            sb.AppendLine($"Id: {Id}");
            sb.AppendLine("Category Rights:");
            foreach (var ur in _categories)
            {
                // A null provider is passed because the provider given to this class is not passed
                // on.
                sb.AppendLine(ur.ToString("F", null));
            }

            sb.AppendLine();

            var output = sb.ToString();
            sb.Clear();
            sb.Length = 0;
            return output;
        }

        /// <summary>
        /// With a null format this falls to base.ToString, so the plain ToString gives the type
        /// name, not the diagnostic dump.
        /// </summary>
        public override string ToString() => ToString(null, CultureInfo.CurrentCulture);

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null, empty or whitespace format returns the default type name.
            if (string.IsNullOrWhiteSpace(format))
            {
                return base.ToString();
            }

            // The match is exact and case-sensitive: "f", "F" and "Full" give the dump, while
            // "full" or "FULL" fall through to base.ToString.
            var formatTypes = new List<string> {"f", "F", "Full"};

            if (formatTypes.Contains(format))
            {
                return FullDiagnosticString();
            }

            return base.ToString();
        }
    }
}
