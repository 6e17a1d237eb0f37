/*
 * Implements the contract by summing every value in the list and returning the total.
 */
using System.Collections.Generic;
using System.Numerics;
using System.ServiceModel;


namespace BMAlgotithmsWPF
{
    public class Service1 : IService1
    {
        public double EstimateIndicator(IList<double> data)
        {
            // An empty list returns 0.0, and a null list throws when the loop enumerates it.
            var res = 0.0;

            foreach(var value in data)
            {
                res += value;
            }

            return res;
        }
    }
}
