namespace ShiftAssistance.StatService {
		using System.CodeDom.Compiler;
		using System.Diagnostics;
		using System.ServiceModel;
		using System.Threading.Tasks;

		[DebuggerStepThrough]
		[GeneratedCode("System.ServiceModel", "4.0.0.0")]
		public class StatServiceClient: ClientBase<IStatService>, IStatService {
			public StatServiceClient() {}

#if NETFRAMEWORK
			// Endpoints named in a configuration file: .NET's WCF client reads none.
			public StatServiceClient(string endpointConfigurationName):
				base(endpointConfigurationName) {}

			public StatServiceClient(string endpointConfigurationName, string remoteAddress
			):
				base(endpointConfigurationName, remoteAddress) {}

			public StatServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress
			):
				base(endpointConfigurationName, remoteAddress) {}

#endif
			public StatServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress):
				base(binding, remoteAddress) {}

			public double MultiplyIndicators(double ind1, double ind2, double ind3)
			{
				return base.Channel.MultiplyIndicators(ind1, ind2, ind3);
			}

			public System.Threading.Tasks.Task<double> MultiplyIndicatorsAsync(double ind1, double ind2, double ind3)
			{
				return base.Channel.MultiplyIndicatorsAsync(ind1, ind2, ind3);
			}
		}
}
