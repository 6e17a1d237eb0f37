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
	/// Errors are not thrown: they come back as code "400" carrying the exception message.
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
	/// Compares the month number only, ignoring year: December targets 1, otherwise Month + 1. So
	/// matching shifts from any year are returned.
	/// </summary>
	public IEnumerable<Shift> GatAllForNextMonth(int cityId) {
		return context.Shift
				.Where(s => s.CityId == cityId && s.Date.Month == (DateTime.Now.Month == 12 ? 1 : DateTime.Now.Month + 1))
				.ToList();
	}
}
}
