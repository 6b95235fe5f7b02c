/*
 * Answers feature and permission questions that depend on the application plan, entity type and
 * business-model flag. These include which graph types and graph tabs apply, suspend mode, trial
 * eligibility, finishing-package state, third-party search and role checks. Separate init methods
 * load beef mode and third-party search prefixes.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.ViewModels;

namespace Seldetro.Core.Interfaces
{
	public interface IBizModelRepository
	{
		ILoginService LoginService { get; }

		/// <summary>
		/// The graph type list and IsAnimalGraphTabVisible take the same three inputs.
		/// </summary>
		List<GraphType> GetGraphTypes(ApplicationPlan applicationPlan, EntityTypes entityType, bool isBizModel);

		bool IsAnimalGraphTabVisible(ApplicationPlan applicationPlan, EntityTypes entityType, bool isBizModel);

		bool IsSuspendMode { get; }

		void ShowSuspendModeMessage();

		bool IsUserCanActivatePremiumTrial();

		string FillUrlParameters(string link, string origin);

		ApplicationPackage ApplicationPackage { get; }

		bool HasFinishingPackage { get; }

		bool IsFinishingPackage { get; }

		void InitBeefApplicationMode(BizModeModel bizModeModel);

		bool IsThirdPartySearchSupported { get; }

		/// <summary>
		/// Receives the herd list from which third-party search prefix support is set up.
		/// </summary>
		void InitSupportThirdPartySearchPrefix(List<string> herds);

		bool IsAdminOrFarmManager();

		bool IsLedTaskAvailableForUser();

		bool IsFarmUpdatePermitted();

		bool IsKpiBrowserAvailable(Models.Reports.Enums.ReportCategory reportCategory);
	}
}
