/*
 * Looks up a per-weekday value from the single DayValue row, mapping day numbers 1 to 7 onto
 * Monday through Sunday.
 */
using ShiftAssistance.Models;
using ShiftAssistance.Services.Interface;
using System.Linq;

namespace ShiftAssistance.Services.Implementation {
public class IndicatorService : IIndicatorService {
	private readonly ApplicationContext context;

	public IndicatorService(ApplicationContext context) {
		this.context = context;
	}

	public double GetDayValueByDayNumber(int dayNumber) {
		switch (dayNumber) {
			case 1:
				// SingleOrDefault throws if there is more than one DayValue row, and with no row,
				// reading the column fails.
				return context.DayValue.SingleOrDefault().Monday;
			case 2:
				return context.DayValue.SingleOrDefault().Tuesday;
			case 3:
				return context.DayValue.SingleOrDefault().Wednesday;
			case 4:
				return context.DayValue.SingleOrDefault().Thursday;
			case 5:
				return context.DayValue.SingleOrDefault().Friday;
			case 6:
				return context.DayValue.SingleOrDefault().Saturday;
			case 7:
				return context.DayValue.SingleOrDefault().Sunday;
		}

		// Numbers outside 1 to 7, such as 0 or 8, get 0.5.
		return 0.5;
	}
}
}
