/*
 * Entity for one dated shift in a city, with a ShiftValue and four user slots. Service1 scores it
 * from AccountBalance and ShiftVal, so ShiftVal and all four users must be populated before
 * scoring.
 */
using System;

namespace RVII.Model
{
    public class Shift
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int ShiftValId { get; set; }
        public int CityId { get; set; }
        public int UserId { get; set; }
        public int User1Id { get; set; }
        public int User2Id { get; set; }
        public int User3Id { get; set; }
        public double AccountBalance { get; set; }

        public virtual City City { get; set; }
        public virtual ShiftValue ShiftVal { get; set; }
        public virtual User User { get; set; } 
        public virtual User User1 { get; set; } 
        public virtual User User2 { get; set; } 
        public virtual User User3 { get; set; } 
    }
}
