/*
 * Stores shifts through the Entity Framework context and reads back one city's shifts for the
 * coming month.
 */
using RVII.Model;
using ShiftAssistance.Models;
using ShiftAssistance.ModelsDTO;
using ShiftAssistance.Services.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShiftAssistance.Services.Implementation {
public class ShiftService : IShiftService {
	private readonly ApplicationContext context;

	public ShiftService(ApplicationContext context) {
		this.context = context;
	}

	/// <summary>
	/// Reports the outcome as a ResponseDTO rather than throwing: any exception from Add or
	/// SaveChanges becomes code "400" with its message.
	/// </summary>
	public ResponseDTO Add(Shift shift) {
		try {
			context.Shift.Add(shift);
			context.SaveChanges();
		} catch(Exception e) {
			return new ResponseDTO { Code = "400", Message = e.Message, Status = "Failed" };
		}
		return new ResponseDTO { Code = "200", Message = "Added shift to DB", Status = "Success" };
	}

	/// <summary>
	/// Compares month and year with those of a month from now: in December, January of next year.
	/// </summary>
	public IEnumerable<Shift> GatAllForNextMonth(int cityId) {
		// Uses local time; AddMonths shortens the day for shorter months, but only month and year
		// are compared, so that does not matter.
		var nextMonth = DateTime.Now.AddMonths(1);
		return context.Shift
				.Where(s => s.CityId == cityId && s.Date.Month == nextMonth.Month && s.Date.Year == nextMonth.Year)
				.ToList();
	}
}
}
