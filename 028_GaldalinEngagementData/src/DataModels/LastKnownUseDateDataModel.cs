/*
 * Holds when an action took place, paired with the action's text.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels
{
  public class LastKnownUseDateDataModel
  {
    public DateTime DateOfAction { get; set; }
    public string Action { get; set; }
  }
}
