/*
 * Declares a lookup from a day number to a double-valued day weight.
 */
namespace ShiftAssistance.Services.Interface {
public interface IIndicatorService {
	double GetDayValueByDayNumber(int dayNumber);
}
}
