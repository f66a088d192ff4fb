/*
 * Wraps a binder status row from either the system or the custom lookup table in a read-only
 * entity that exposes its id, name, last change date and hidden flag. The two constructors differ
 * only in where the hidden flag comes from. Status reinterprets the numeric id as a BinderStatus
 * value, while display and sorting both use the name.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Entities
{
    public class BinderStatusEntity : IBinderStatusEntity, IComparable
    {
        [Log]
        public BinderStatusEntity(LU_SystemBinderStatusDataModel dataModel)
        {
            _binderStatusId   = dataModel.StatusID;
            _name             = dataModel.Name;
            _lastChangedDate  = dataModel.lastchangeddate;
            // Statuses built from the system lookup table are never hidden; only the custom-table
            // constructor reads a hidden flag from its row.
            _hidden           = false;
        }

        [Log]
        public BinderStatusEntity(LU_CustomBinderStatusDataModel dataModel)
        {
            _binderStatusId   = dataModel.StatusID;
            _name             = dataModel.Name;
            _lastChangedDate  = dataModel.lastchangeddate;
            _hidden           = dataModel.hidden;
        }


        public short BinderStatusId
        {
            [Log]
            get { return _binderStatusId; }
        }

        public BinderStatus Status
        {
            [Log]
            get
            {
                try
                {
                    return (BinderStatus)BinderStatusId;
                }
                catch
                {
                    return BinderStatus.Inprogress;
                }
            }
        }

        public string Name
        {
            [Log]
            get { return _name; }
        }

        public bool Hidden
        {
            [Log]
            get { return _hidden; }
        }

        public DateTime LastChangedDate
        {
            [Log]
            get { return _lastChangedDate; }
        }


        [Log]
        public override string ToString()
        {
            return Name;
        }

        [Log]
        public int CompareTo(object obj)
        {
            // Orders by name text through ToString with the culture-sensitive string comparison,
            // so any object is accepted and only its ToString counts; a null obj, or a null Name
            // on this side, makes the call throw.
            return ToString().CompareTo(obj.ToString());
        }


        private readonly short    _binderStatusId;
        private readonly string   _name;
        private readonly DateTime _lastChangedDate;
        private readonly bool     _hidden;
    }
}
