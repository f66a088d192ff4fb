/*
 * Data for one log entry. DateTimeString holds a DateTime, not text; its attributes set the
 * display label and a month/day/year 24-hour format, applied in edit mode as well.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ApplicationChecker.Models
{
    public class LogModel
    {
        [DisplayName("Date and Time")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "MM/dd/yyyy HH:mm:ss")]
        public DateTime DateTimeString { get; set; }
        public string ExceptionStack { get; set; }
        public string HandlerStack { get; set; }
        public object InnerException { get; set; }
        public string Message { get; set; }
        public int ProcessId { get; set; }
        public string Source { get; set; }
        public int ThreadId { get; set; }
        public string Type { get; set; }
    }
}
