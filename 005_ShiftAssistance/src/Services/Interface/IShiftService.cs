/*
 * Declares storing one shift with a result reply, and listing a city's shifts for the coming
 * month.
 */
using RVII.Model;
using ShiftAssistance.ModelsDTO;
using System.Collections.Generic;

namespace ShiftAssistance.Services.Interface {
public interface IShiftService {
	ResponseDTO Add(Shift shift);
	IEnumerable<Shift> GatAllForNextMonth(int cityId);
}
}
