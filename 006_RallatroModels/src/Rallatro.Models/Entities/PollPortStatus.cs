/*
 * Holds counts of poll ports (total, free, active and blocked) and a count of poll services, all
 * as plain settable integers; nothing here ties Free, Active and Blocked to Total.
 */
namespace Rallatro.Models
{
    /// <summary>
    /// Состояние подсистем опроса
    /// </summary>
    public class PollPortStatus
    {
        public int Total
        {
            get;
            set;
        }

        public int Free
        {
            get;
            set;
        }

        public int Active
        {
            get;
            set;
        }

        public int Blocked
        {
            get;
            set;
        }

        public int PollServices
        {
            get;
            set;
        }
    }
}
