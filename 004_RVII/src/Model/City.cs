/*
 * Entity for a city, linking to the shifts and users assigned to it.
 */
using System.Collections.Generic;

namespace RVII.Model
{
    public class City
    {
        public int Id { get; set; }
        public string CityName { get; set; }

        public virtual ICollection<Shift> Shifts { get; set; }
        public virtual ICollection<User> Users { get; set; }
    }
}
