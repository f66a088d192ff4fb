/*
 * Carries a filter text and the list it is compared against to the handler of a custom comparison.
 * Both values come from the constructor and can be replaced later through their setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public class CustomComparisonDelegateEventArgs : EventArgs
    {
        string _filterTextToCompare;

        public string FilterTextToCompare
        {
            get { return _filterTextToCompare; }
            set { _filterTextToCompare = value; }
        }

        IEnumerable _originalList;

        /// <summary>
        /// Typed as non-generic IEnumerable so any collection can be passed. The field keeps the
        /// caller's reference, so changes to that collection show through here.
        /// </summary>
        public IEnumerable OriginalList
        {
            get { return _originalList; }

            set { _originalList = value; }
        }

        public CustomComparisonDelegateEventArgs(string filterTextToCompare, IEnumerable originalList)
        {
            _filterTextToCompare = filterTextToCompare;
            _originalList = originalList;
        }
    }
}
