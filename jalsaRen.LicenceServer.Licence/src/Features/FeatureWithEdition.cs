/*
 * Pairs a feature with an edition. As a struct, its default is ContactsAndCompanies@Free, and
 * ToString prints forms such as Sales@Basic.
 */
using System;

namespace jalsaRen.LicenceServer.Licence.Features
{
	[Serializable]
	public struct FeatureWithEdition
	{
		public Feature Feature { get; set; }
		public Edition Edition { get; set; }

		public FeatureWithEdition(Feature feature, Edition edition)
		{
			this.Feature = feature;
			this.Edition = edition;
		}

		public override string ToString() => $"{Feature}@{Edition}";
	}
}
