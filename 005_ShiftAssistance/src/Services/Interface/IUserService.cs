/*
 * Declares a lookup of the users that belong to one city id.
 */
using RVII.Model;
using System.Collections.Generic;

namespace ShiftAssistance.Services.Interface {
public interface IUserService {
	IList<User> GetUersByCity(int city);
}
}
