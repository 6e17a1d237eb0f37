/*
 * Lookup pairing a shift number with the numeric factor used in scoring.
 */
using System.Collections.Generic;

namespace RVII.Model
{
    public class ShiftValue
    {
        public int Id { get; set; }
        public string ShiftNumber { get; set; }
        public double ShiftVal { get; set; }

        public ICollection<Shift> Shifts { get; set; }
    }
}
