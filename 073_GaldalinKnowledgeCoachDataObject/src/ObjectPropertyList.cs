/*
 * Creates property cells for the row this list belongs to and copies customized values onto
 * existing cells matched by key, then marks the row as customized if any cell matched.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects {
    public class ObjectPropertyList : BaseObjectPropertyList {
        #region Constructor
        /// <summary>
        /// Overloaded constructor to constructs an object property list with an empty list.
        /// </summary>
        /// <param name="objectCollection">The parent object container element.</param>
        /// <param name="objectData">The parent object data element.</param>
        public ObjectPropertyList(IObjectCollection objectCollection, IObject objectData) : base(objectCollection, objectData) { }

        /// <summary>
        /// Ties the new cell to the parent row's object collection and property list rather than to
        /// anything the caller passes in.
        /// </summary>
        public override IObjectProperty CreateObject() {
            return new ObjectProperty(ParentRow.MainObjectCollection, ParentRow.PropertyList);
        }

        public override void ApplyCustomization(List<IObjectProperty> customizedCellList) {
            // An exception from any cell ends the whole loop; it is only traced, later cells are
            // not applied and the row status is left unchanged.
            try {
                IObjectProperty cell = null;
                CustomizeStatus status = CustomizeStatus.NotCustomized;

                foreach (IObjectProperty customizedPropertyCell in customizedCellList) {
                    // Matching is by key only; a customized cell whose key is not found is traced
                    // and skipped.
                    cell = SearchBasedOnKey(customizedPropertyCell.Key);
                    if (cell != null) {
                        //Block DRE rule execution on every cell changed from customization file.
                        if (cell is BaseDREData) {
                            (cell as BaseDREData).RunRuleBlocked = true;
                        }
                        cell.ApplyCustomization(customizedPropertyCell);
                        if (status == CustomizeStatus.NotCustomized) status = CustomizeStatus.IntermediateSaved;
                        if (cell is BaseDREData) {
                            (cell as BaseDREData).RunRuleBlocked = false;
                        }
                    }
                    else {
                        GaldalinTrace.WriteLine("Cell doesn't exists in current structure : " + customizedPropertyCell.Key);
                    }
                }
                // The row status is written only when at least one key matched, so a customization
                // list with no matching keys leaves the row untouched.
                if (status != CustomizeStatus.NotCustomized) {
                    this.ParentRow.CustomizationStatus = status;
                }
            }
            catch (Exception generalEx) { GaldalinTrace.WriteException(generalEx); }
        }
        #endregion
    }
}
