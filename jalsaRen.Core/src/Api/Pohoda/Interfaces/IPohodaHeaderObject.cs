/*
 * Shared document header fields: payment type, centre, activity, two notes and custom parameters,
 * plus the contract reference inherited from IContractContainer.
 */
using System.Collections.Generic;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
	public interface IPohodaHeaderObject : IContractContainer
	{
		PaymentType PaymentType { get; set; }
		Reference Centre { get; set; }
		Reference Activity { get; set; }
		string Note { get; set; }
		string NoteInternal { get; set; }
		List<CustomParameter> CustomParameters { get; set; }
    }
}
