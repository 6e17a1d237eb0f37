using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using RVII.Model;
using ShiftAssistance.Models;
using ShiftAssistance.Services.Implementation;
using ShiftAssistance.StatService;
using Xunit;

namespace JobTests
{
    /// <summary>
    /// The services of ShiftAssistance on a SQLite file made from its Schema.sql: city 1 with users 1 and 2, city 2
    /// with user 3, shift value 1, and day values 1.1 (Monday) to 1.7 (Sunday).
    /// </summary>
    public class ShiftAssistanceTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own temporary folder
        /// and an empty database file.
        /// </summary>
        private readonly string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "ShiftAssistance.db");

        public ShiftAssistanceTests()
        {
            // The schema script and the seed rows run as one batch. Cities and users get ids in
            // insertion order: Kyiv 1, Lviv 2, and Ann 1, Bob 2, Cy 3.
            Started.Sql(file, File.ReadAllText(Path.Combine(Started.Root, "005_ShiftAssistance/src/Schema.sql")) + @"
                INSERT INTO Cities (CityName) VALUES ('Kyiv'), ('Lviv');
                INSERT INTO ShiftValues (ShiftNumber, ShiftVal) VALUES ('1', 1.5);
                INSERT INTO Users (CityId, PhoneNumber, UserName, Surname) VALUES (1, 1, 'Ann', 'Lee'), (1, 2, 'Bob', 'Ray'), (2, 3, 'Cy', 'Oz');
                INSERT INTO DayValues (Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday) VALUES (1.1, 1.2, 1.3, 1.4, 1.5, 1.6, 1.7);");
            // Foreign Keys=True makes SQLite reject a shift that names a user id with no Users
            // row, which the unknown-user test depends on.
            Environment.SetEnvironmentVariable("SHIFTASSISTANCE_DB", $"Data Source={file};Foreign Keys=True");
        }

        /// <summary>
        /// Only the date, city and main user vary; the shift value and the other three user ids
        /// stay fixed at 1, 2, 1 and 2.
        /// </summary>
        private static Shift Shift(DateTime date, int cityId = 1, int userId = 1) =>
            new Shift { Date = date, CityId = cityId, ShiftValId = 1, UserId = userId, User1Id = 2, User2Id = 1, User3Id = 2, AccountBalance = 100 };

        [Fact]
        public void Add_stores_the_shift_and_answers_success()
        {
            var response = new ShiftService(new ApplicationContext()).Add(Shift(DateTime.Now));

            Assert.Equal(("200", "Success"), (response.Code, response.Status));
            // Each row comes back as its values joined by '|', so "1|1|2|1|2" is CityId 1, UserId
            // 1, User1Id 2, User2Id 1, User3Id 2.
            Assert.Equal(new[] { "1|1|2|1|2" }, Started.Sql(file, "SELECT CityId, UserId, User1Id, User2Id, User3Id FROM Shifts"));
        }

        [Fact]
        public void Add_of_a_shift_with_an_unknown_user_answers_failed_with_the_message()
        {
            // User id 9 has no row, so the insert fails. The reply must then carry code 400,
            // status Failed and a message mentioning the inner exception. No shift may remain
            // stored.
            var response = new ShiftService(new ApplicationContext()).Add(Shift(DateTime.Now, userId: 9));

            Assert.Equal(("400", "Failed"), (response.Code, response.Status));
            Assert.Contains("inner exception", response.Message);
            Assert.Empty(Started.Sql(file, "SELECT * FROM Shifts"));
        }

        [Fact]
        public void GatAllForNextMonth_keeps_the_city_and_next_month_of_the_right_year()
        {
            var service = new ShiftService(new ApplicationContext());
            var next = DateTime.Now.AddMonths(1);
            // The five shifts get ids 1 to 5 in this order. They cover next month this year, the
            // same month last year, next year, this month, and next month in city 2.
            foreach (var shift in new[] { Shift(next), Shift(next.AddYears(-1)), Shift(next.AddYears(1)), Shift(DateTime.Now), Shift(next, cityId: 2, userId: 3) })
            {
                service.Add(shift);
            }

            // Only shift 1 matches city 1, next month and the current year, so it is the only id
            // expected.
            Assert.Equal(new[] { 1 }, service.GatAllForNextMonth(1).Select(s => s.Id));
        }

        [Fact]
        public void GetUersByCity_answers_the_users_of_the_city_only()
        {
            var service = new UserService(new ApplicationContext());

            // Users come back in insertion order, and Cy, who lives in city 2, is left out.
            Assert.Equal(new[] { "Ann", "Bob" }, service.GetUersByCity(1).Select(u => u.UserName));
            // A city with no users answers an empty list rather than null or an error.
            Assert.Empty(service.GetUersByCity(5));
        }

        /// <summary>
        /// Day 1 reads the Monday column and day 7 the Sunday one, while day 0 falls outside 1 to 7
        /// and answers 0.5.
        /// </summary>
        [Theory]
        [InlineData(1, 1.1)]
        [InlineData(7, 1.7)]
        [InlineData(0, 0.5)]
        public void GetDayValueByDayNumber_answers_the_days_weight_or_a_half(int day, double value)
        {
            Assert.Equal(value, new IndicatorService(new ApplicationContext()).GetDayValueByDayNumber(day));
        }

        [Fact]
        public void StatServiceClient_answers_the_product_of_the_StatService()
        {
            using var statService = Started.Server("mono", Started.Built("stubs/StatService", "StatService.exe", "net48"), ("SERVICE_URL", "http://127.0.0.1:PORT/"));
            var client = new StatServiceClient(new BasicHttpBinding(), new EndpointAddress(statService.Url));

            // 2 × 3 × 4 gives 24, and the async call's 2 × 3 × 5 gives 30.
            Assert.Equal(24.0, client.MultiplyIndicators(2, 3, 4));
            Assert.Equal(30.0, client.MultiplyIndicatorsAsync(2, 3, 5).Result);
        }
    }
}
