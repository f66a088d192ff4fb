using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class EventTopicNameContantsNotification
{public const string Notification_Delete_Click="topic://DeleteNotificationClicked";
public const string Notification_Open_Click="topic://OpenNotificationClicked";
public const string Notification_New_Click="topic://NewNotificationClicked";}
}
