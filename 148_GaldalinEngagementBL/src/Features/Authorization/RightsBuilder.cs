/*
 * Turns a packed byte array of functional rights into allowed or denied flags for each category.
 * The constructor fills a dictionary that maps eight categories to the single-bit values each
 * category reports on. BuildGroupRights checks the array length, then calls BuildRights for each
 * category. BuildRights reads that category's 4-byte word and tests every listed bit against it,
 * giving one UserCategoryRights per category. These are wrapped in a GroupRights for the given
 * group id. Bits that are set in a word but absent from the category's list are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.DataContracts.Authorization;

using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class RightsBuilder : IRightsBuilder
    {
        /// <summary>
        /// Each category occupies one 32-bit word of the input, so a category's word starts at its
        /// numeric value times 4.
        /// </summary>
        public const int CategoryWordSizeInBytes = 4;

        /// <summary>
        /// Each list holds the single-bit masks one category reports on. Every value must also be a
        /// defined FunctionalRights value, because UserRightValue's constructor rejects any other
        /// and BuildRights would then throw.
        /// </summary>
        private readonly List<int> _binderCateogryRightsList;
        /// <summary>
        /// Maps each category to its bit list; its key count also fixes the input length that
        /// BuildGroupRights requires.
        /// </summary>
        private readonly Dictionary<FunctionalRightCategory, List<int>> _categoryRights;
        private readonly List<int> _clientCategoryRightsList;
        private readonly List<int> _fileRoomCategoryRightsList;
        private readonly List<int> _kcCategoryRightsList;
        private readonly List<int> _noteCategoryRightsList;
        private readonly List<int> _signOffCategoryRightsList;
        private readonly List<int> _staffCategoryRightsList;
        private readonly List<int> _workpaperCategoryRightsList;

        public RightsBuilder()
        {
            // Seventeen consecutive bits, 0x0001 through 0x10000.
            _binderCateogryRightsList = new List<int>
                                        {
                                            0x0001, 0x0002, 0x0004, 0x0008,
                                            0x0010, 0x0020, 0x0040, 0x0080,
                                            0x0100, 0x0200, 0x0400, 0x0800,
                                            0x1000, 0x2000, 0x4000, 0x8000, 0x10000
                                        };

            _categoryRights = new Dictionary<FunctionalRightCategory, List<int>>();

            _clientCategoryRightsList = new List<int> {
                                                          0x0001, 0x0002, 0x0004, 0x0008,
                                                      };

            _fileRoomCategoryRightsList = new List<int> {
                                                            0x0001,
                                                            0x0002,
                                                            0x0004,
                                                        };

            _kcCategoryRightsList = new List<int> {
                                                      0x0001,
                                                      0x0002,
                                                      0x0004,
                                                      0x0008,
                                                      0x0010,
                                                      0x0020,
                                                      0x0040,
                                                  };

            _noteCategoryRightsList = new List<int> {
                                                        0x0001,
                                                        0x0002,
                                                        0x0004,
                                                        0x0008,
                                                        0x0010,
                                                        0x0020,
                                                        0x0040,
                                                        0x0080,
                                                        0x0100,
                                                    };

            _signOffCategoryRightsList = new List<int> {
                                                           0x0001,
                                                           0x0002,
                                                           0x0004,
                                                           0x0008,
                                                       };

            _staffCategoryRightsList = new List<int> {
                                                         0x0001,
                                                         0x0002,
                                                         0x0004,
                                                         0x0008,
                                                         0x0010,
                                                         0x0020,
                                                         0x0040,
                                                         0x0080,
                                                         0x0100,
                                                     };

            // The bits 0x0002 and 0x0200 are not listed, so BuildRights never reports them for
            // this category, even when they are set.
            _workpaperCategoryRightsList = new List<int> {
                                                             0x0001,        //  kAccWrite
                                                             0x0004,        //  kAccShutdown
                                                             0x0008,        //  kAccModify
                                                             0x0010,        //  kAccIndex
                                                             0x0020,        //  kAccWriteProtect
                                                             0x0040,        //  kAccDelete
                                                             0x0080,        //  kAccPrint
                                                             0x0100,        //  kAccFinish

                                                             // WP-specific granular rights
                                                             0x0400,        // kAccRestoreID
                                                             0x0800,        // kAccMCR
                                                             0x1000,        // kAccDCTP
                                                             0x2000,        // kAccMCTeamOrWP
                                                             0x4000,        // kAccSyncSplit
                                                             0x8000,        // kReservedFuncWPBit16 // SPare for the future
                                                             0x10000,       // kReservedFuncWPBit17 // SPare for the future
                                                             0x20000,       // kReservedFuncWPBit18 // SPare for the future
                                                             0x40000,       // kReservedFuncWPBit19 // SPare for the future
                                                             0x80000,       // kReservedFuncWPBit20 // SPare for the future
                                                             0x100000,      // kReservedFuncWPBit21
                                                             0x200000,      // kReservedFuncWPBit22
                                                             0x400000,      // kReservedFuncWPBit23
                                                             0x800000,      // kReservedFuncWPBit24
                                                             0x1000000,     // kReservedFuncWPBit25
                                                             0x2000000      // kReservedFuncWPBit26
                                                         };

            // Dictionary.Add throws on a repeated key, so two categories with the same enum value
            // would make construction fail after tracing.
            try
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
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Builds one group's rights from the full packed array, which holds one 4-byte word for
        /// each registered category.
        /// </summary>
        public GroupRights BuildGroupRights(int groupId, byte[] fromBytes)
        {
            try
            {
                if(fromBytes == null)
                {
                    throw new ArgumentNullException("fromBytes");
                }

                // An empty array gets its own message, although the length check below would also
                // reject it.
                if(fromBytes.Length < 1)
                {
                    throw new ArgumentException("cannot be empty", "fromBytes");
                }

                // With the eight categories registered in the constructor, the array must be
                // exactly 32 bytes; any other length is rejected before any word is read.
                if(fromBytes.Length != (_categoryRights.Keys.Count * CategoryWordSizeInBytes))
                {
                    throw new ArgumentException("fromBytes should be the same count as categories");
                }

                var catRightsList = new List<UserCategoryRights>();

                foreach(FunctionalRightCategory category in _categoryRights.Keys)
                {
                    // Each category receives a fresh list copy of the whole array, and BuildRights
                    // picks out its own word by offset.
                    UserCategoryRights catRights = BuildRights(category, fromBytes.ToList());
                    catRightsList.Add(catRights);
                }

                var groupRights = new GroupRights(groupId, catRightsList);
                // Traces the result in its "F" format before returning it.
                GaldalinTrace.WriteLine(5, groupRights.ToString("F", null));
                return groupRights;

            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Decodes one category: it reads the 32-bit word at offset (int)category × 4 and reports,
        /// for each bit in that category's list, whether that bit is set.
        /// </summary>
        public UserCategoryRights BuildRights(FunctionalRightCategory category,
                                              List<byte> fromBytes)
        {
            try
            {
                // The offset comes from the category's numeric enum value, not from its position
                // in the dictionary. For example, a value of 2 skips 8 bytes and reads bytes 8 to
                // 11.
                int skip = (int)category * CategoryWordSizeInBytes;
                // BitConverter uses the machine's byte order (little-endian on x86/x64), so bytes
                // 05 00 00 00 give 5. If fewer than four bytes remain after the skip, ToInt32
                // throws.
                int rightsValue = BitConverter.ToInt32(fromBytes.Skip(skip).Take(CategoryWordSizeInBytes).ToArray(), 0);

                List<int> validIDList;
                // A category that is not in the dictionary fails here, after its word has already
                // been read.
                if(!_categoryRights.TryGetValue(category, out validIDList))
                {
                    throw new Exception("could not extract category bytes from all bytes");
                }

                var rightsValueList = new List<UserRightValue>();

                foreach(int rightValue in validIDList)
                {
                    int testValue = rightValue;
                    // A right is allowed only when all of its bits are set in the word. For
                    // example, a word of 5 against the list 1, 2, 4, 8 yields allowed, denied,
                    // allowed, denied.
                    bool isAllowed = (rightsValue & testValue) == testValue;
                    // Throws if rightValue is not a defined FunctionalRights value.
                    var userRightValue = new UserRightValue(rightValue, isAllowed);
                    rightsValueList.Add(userRightValue);
                }

                var categoryRights = new UserCategoryRights(category, rightsValueList);
                return categoryRights;
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
    }
}
