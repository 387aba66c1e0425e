using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A scheduled task as its runner receives it.
    /// </summary>
    public class Task
    {
        public DateTime? task_letzteausfuehrung { get; set; }
    }
}
