/*
 * Holds the settings for an alert about database maintenance and backup, read from and written to
 * XML, and turns them into one semicolon-separated recipient list. The three XML-mapped properties
 * carry a day threshold, a staff rights group id and extra recipients. NotificationsEmailList
 * builds the list on first read: it queries that group's staff through the shared context, may add
 * administrator staff, and caches the result in a private field. Because the derived property has
 * no setter, the XML serializer leaves it out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galdalin.Engagement.BL.Entities;
namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    /// <summary>
    ///     Data container class for "Send Alert When Database Maintenance And Backup Hasn't Occurred In 1 Day" global option
    /// </summary>
    [Serializable]
    [XmlRoot("send-alert-database-maintenance-and-backup")]
    public class SendAlertDatabaseMaintenanceAndBackupItemData
    {
        private string _notificationEmailList;
        private int _backupThresholdDays;
        private int _backupNotifyGroupId;
        private string _sendEmailNotificationsTo;

        public SendAlertDatabaseMaintenanceAndBackupItemData()
        {
            // Starting empty makes the first read of NotificationsEmailList build the list.
            _notificationEmailList = string.Empty;
            BackupThresholdDays = 1;
            // -1 is not above zero, so with this default PopulateEmailList does not add the
            // administrator group.
            BackupNotifyGroupId = -1;
            SendEmailNotificationsTo = string.Empty;
        }

        #region Xml Serialized Properties

        [XmlElement("backup-threshold-days")]
        public int BackupThresholdDays
        {
            get => _backupThresholdDays;
            set => _backupThresholdDays = value;
        }

        [XmlElement("backup-notify-group-id")]
        public int BackupNotifyGroupId
        {
            get => _backupNotifyGroupId;
            set => _backupNotifyGroupId = value;
        }

        [XmlElement("send-email-notifications-to")]
        public string SendEmailNotificationsTo
        {
            get => _sendEmailNotificationsTo;
            set => _sendEmailNotificationsTo = value;
        }

        #endregion Xml Serialized Properties

        #region Derived Properties

        /// <summary>
        /// The list is rebuilt only while the cached value is null or empty. Once a non-empty list
        /// exists, later changes to BackupNotifyGroupId or SendEmailNotificationsTo are not
        /// reflected, while an empty result is queried again on every read.
        /// </summary>
        public string NotificationsEmailList
        {
            get
            {
                if (string.IsNullOrEmpty(_notificationEmailList))
                {
                    PopulateEmailList();
                }
                return _notificationEmailList;
            }
        }

        #endregion Derived Properties

        #region Private methods

        private void PopulateEmailList()
        {
            using (var context = Context.Instance)
            {
                // Only staff with a work email who are active and not deleted are kept; a missing
                // group gives an empty list instead of null, so the later AddRange and Join need
                // no null checks.
                var group = context.GetStaffRightsGroup((short)BackupNotifyGroupId)
                    ?.Staff.Where(s => !string.IsNullOrEmpty(s.WorkEmail) && !s.Deleted && s.Active).ToList();
                if (group == null)
                {
                    group = new List<IStaffEntity>();
                }

                var staffForEmail = group;
                // Example: group 3 with staff emails A and B, administrators with C, and
                // SendEmailNotificationsTo set to D gives "A;B;C;D"; with a group id of 0 or less,
                // C is left out and the result is "A;B;D".
                if (BackupNotifyGroupId > 0)
                {
                    // add in the administrative staff
                    var administrativeStaff =
                        context.GetStaffRightsGroup((short)StaffRightsGroupAttributes.StaffRightsGroup.Administrator)
                            ?.Staff.Where(s => !string.IsNullOrEmpty(s.WorkEmail) && !s.Deleted && s.Active).ToList();
                    if (administrativeStaff == null)
                    {
                        administrativeStaff = new List<IStaffEntity>();
                    }

                    var toAdd = administrativeStaff;
                    staffForEmail.AddRange(toAdd);
                }
                _notificationEmailList = string.Join(";", staffForEmail.Select(s => s.WorkEmail));
            }

            // The extra recipients are appended after the context is released, with a leading
            // separator only if staff emails were already found.
            if (!string.IsNullOrEmpty(SendEmailNotificationsTo))
            {
                _notificationEmailList += string.IsNullOrEmpty(_notificationEmailList)
                    ? SendEmailNotificationsTo
                    : $";{SendEmailNotificationsTo}";
            }
        }

        #endregion Private methods
    }
}
