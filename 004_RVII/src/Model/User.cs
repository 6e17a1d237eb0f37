/*
 * Entity for a person in a city. Its four Shift collections mirror the User, User1, User2 and
 * User3 slots on Shift, and Service1 totals users by UserName plus Surname.
 */
using System.Collections.Generic;

namespace RVII.Model
{
    public class User
    {
        public int Id { get; set; }
        public int CityId { get; set; }
        public string Email { get; set; }
        public int PhoneNumber { get; set; }
        public string UserName { get; set; }
        public string Surname { get; set; }

        public virtual City City { get; set; }
        public virtual ICollection<Shift> Shifts { get; set; }
        public virtual ICollection<Shift> Shifts1 { get; set; }
        public virtual ICollection<Shift> Shifts2 { get; set; }
        public virtual ICollection<Shift> Shifts3 { get; set; }
    }
}
