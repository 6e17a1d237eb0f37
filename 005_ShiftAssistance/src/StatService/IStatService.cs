/*
 * Declares a WCF service contract that multiplies three indicators into one double, with blocking
 * and task-returning operations.
 */
namespace ShiftAssistance.StatService {
		using System.ServiceModel;
		using System.Threading.Tasks;

		[ServiceContract]
		public interface IStatService {
			[OperationContract]
			double MultiplyIndicators(double ind1, double ind2, double ind3);

			[OperationContract]
			Task<double> MultiplyIndicatorsAsync(double ind1, double ind2, double ind3);
		}
}
