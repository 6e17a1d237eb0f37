using RVII.Model;
using ShiftAssistance.Models;
using ShiftAssistance.Services.Implementation;
using ShiftAssistance.StatService;
using System;
using System.ServiceModel;

namespace ShiftAssistance.Example {
/// <summary>
/// Uses each service on the database named by SHIFTASSISTANCE_DB: adds a shift of the given city (default 1) dated
/// next month, with its users and shift value 1, then asks the StatService at STATSERVICE_URL for a product.
/// </summary>
class Program {
	static void Main(string[] args) {
		int cityId = args.Length > 0 ? int.Parse(args[0]) : 1;
		using (var context = new ApplicationContext()) {
			var users = new UserService(context).GetUersByCity(cityId);
			foreach (var user in users) {
				Console.WriteLine($"User {user.Id} of city {cityId}: {user.UserName} {user.Surname}");
			}

			int UserId(int i) => users.Count == 0 ? 0 : users[i % users.Count].Id;
			var shifts = new ShiftService(context);
			var response = shifts.Add(new Shift {
				Date = DateTime.Now.AddMonths(1), CityId = cityId, ShiftValId = 1, AccountBalance = 100,
				UserId = UserId(0), User1Id = UserId(1), User2Id = UserId(2), User3Id = UserId(3)
			});
			Console.WriteLine($"Add: {response.Code} {response.Status} {response.Message}");
			foreach (var shift in shifts.GatAllForNextMonth(cityId)) {
				Console.WriteLine($"Shift {shift.Id} next month: {shift.Date:yyyy-MM-dd}, balance {shift.AccountBalance}");
			}

			double dayValue = new IndicatorService(context).GetDayValueByDayNumber((int)DateTime.Now.DayOfWeek);
			Console.WriteLine($"Day value of today: {dayValue}");

			var address = Environment.GetEnvironmentVariable("STATSERVICE_URL") ?? "http://127.0.0.1:8090/";
			var client = new StatServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
			Console.WriteLine($"MultiplyIndicators({dayValue}, 2, 3) = {client.MultiplyIndicators(dayValue, 2, 3)}");
			Console.WriteLine($"MultiplyIndicatorsAsync({dayValue}, 2, 3) = {client.MultiplyIndicatorsAsync(dayValue, 2, 3).Result}");
		}
	}
}
}
