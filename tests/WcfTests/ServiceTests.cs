/*
 * Opens each WCF service in-process with a ServiceHost on a loopback port. Each test calls it
 * through a channel for its contract. The tests check the sum of indicators and how the best
 * shifts and users are ranked, and that a repeated shift id faults.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using RVII.Model;
using Xunit;

namespace WcfTests
{
    /// <summary>
    /// Each service in a ServiceHost with a BasicHttpBinding endpoint on loopback, as its launcher opens it, and
    /// called through a WCF client.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// An unused port is found by briefly binding port 0. The host then opens there, and a
        /// channel for the same contract and binding is returned.
        /// </summary>
        static TContract Open<TService, TContract>()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            var host = new ServiceHost(typeof(TService));
            host.AddServiceEndpoint(typeof(TContract), new BasicHttpBinding(), address);
            host.Open();
            return ChannelFactory<TContract>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(address));
        }

        /// <summary>
        /// Each name is "First Last" split at the space. At least four names are needed because
        /// four user slots are filled.
        /// </summary>
        static Shift Shift(int id, double balance, double weight, params string[] users)
        {
            var named = users.Select(u => new User { UserName = u.Split(' ')[0], Surname = u.Split(' ')[1] }).ToArray();
            return new Shift { Id = id, AccountBalance = balance, ShiftVal = new ShiftValue { ShiftVal = weight }, User = named[0], User1 = named[1], User2 = named[2], User3 = named[3] };
        }

        static readonly string[] Four = { "A a", "B b", "C c", "D d" };

        [Fact]
        public void EstimateIndicator_answers_the_sum()
        {
            var client = Open<BMAlgotithmsWPF.Service1, BMAlgotithmsWPF.IService1>();

            // 1.5 + 2.5 − 1 gives 3.
            Assert.Equal(3.0, client.EstimateIndicator(new[] { 1.5, 2.5, -1 }));
        }

        [Fact]
        public void GetBestShift_ranks_ids_by_truncated_score_highest_first()
        {
            var client = Open<RVII.Service1, RVII.IService1>();

            var best = client.GetBestShift(new[] { Shift(1, 200, 1.5, Four), Shift(2, 100, 1, Four), Shift(3, 333.3, 1, Four) }, 2);

            // With a second argument of 2, the scores are 200 × 1.5 × 2 = 600, 100 × 1 × 2 = 200
            // and 333.3 × 1 × 2 = 666.6, which truncates to 666. Ids are then ordered from the
            // highest score down.
            Assert.Equal(new[] { 3, 1, 2 }, best.bestUsers.Select(b => b.id));
            Assert.Equal(new[] { 666, 600, 200 }, best.bestUsers.Select(b => b.result));
        }

        [Fact]
        public void GetBestUser_credits_each_of_the_four_users_and_sums_by_name()
        {
            var client = Open<RVII.Service1, RVII.IService1>();

            // Shift 1 credits 300 × 2 = 600 to each of its four users. Shift 2 credits 200 to Ann
            // twice, to Eve and to Bob. Ann then has 1000, Bob 800, Cy and Dee 600 each, and Eve
            // 200.
            var best = client.GetBestUser(new[] { Shift(1, 300, 1, "Ann Lee", "Bob Ray", "Cy Oz", "Dee Ko"), Shift(2, 100, 1, "Ann Lee", "Ann Lee", "Eve Li", "Bob Ray") }, 2);

            Assert.Equal(new[] { "Ann Lee", "Bob Ray", "Cy Oz", "Dee Ko", "Eve Li" }, best.bestUsers.Select(b => b.username));
            Assert.Equal(new[] { 1000, 800, 600, 600, 200 }, best.bestUsers.Select(b => b.result));
        }

        [Fact]
        public void GetBestShift_with_a_repeated_id_faults()
        {
            var client = Open<RVII.Service1, RVII.IService1>();

            // Two shifts with the same id make the service fail, and the client sees that failure
            // as a FaultException.
            Assert.ThrowsAny<FaultException>(() => client.GetBestShift(new[] { Shift(1, 1, 1, Four), Shift(1, 2, 1, Four) }, 1));
        }
    }
}
