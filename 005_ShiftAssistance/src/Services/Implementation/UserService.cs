/*
 * Reads the users that belong to one city from the Entity Framework context.
 */
using RVII.Model;
using ShiftAssistance.Models;
using ShiftAssistance.Services.Interface;
using System.Collections.Generic;
using System.Linq;

namespace ShiftAssistance.Services.Implementation {
public class UserService : IUserService {
	private readonly ApplicationContext context;

	public UserService(ApplicationContext context) {
		this.context = context;
	}

	public IList<User> GetUersByCity(int city) {
		// Runs the query at once; a city without users yields an empty list.
		return context.User.Where(u => u.CityId == city).ToList();
	}
}
}
