/*
 * Registers the marketing list sources administration module by giving its icon resource name and
 * tying it to the MarketingListSources page type.
 */
using jalsaRen.Core.Administration.AdministrationPage;

namespace jalsaRen.Core.Administration.Pages.MarketingListSources
{
    class MarketingListSourcesModule : AdministrationModule
    {
        public override string ModuleIconName
        {
            get { return "Administration_MarketingListSources"; }
        }

        public override PageTypes PageType
        {
            get { return PageTypes.MarketingListSources; }
        }
    }
}
