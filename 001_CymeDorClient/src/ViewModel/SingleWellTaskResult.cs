/*
 * Carries everything a single-well form needs in one object: many dictionary lists from CenterDict
 * for drop-downs (operators, contractors, mud types, bit dull codes, measurement units), sales
 * persons, size entries, the area, and the well's own ClientSingleWell record with its detail
 * rows. Setters are internal, so only code in the same assembly fills it; elsewhere it is
 * read-only.
 */
namespace CymeDor.Client.ViewModel
{
    using CymeDor.Entity;
    using System.Collections.Generic;

    public class SingleWellTaskResult
    {
        /// <summary>
        /// Well names are exposed as IEnumerable rather than List, as are SingleWellDetails.
        /// </summary>
        public IEnumerable<CenterWellName> WelItems { get; internal set; }

        public List<CenterDict> OperatorsItems { get; internal set; }

        public List<CenterDict> WellDirectio { get; internal set; }

        public List<CenterDict> WellOptions { get; internal set; }

        public List<CenterDict> Mudtypes { get; internal set; }

        public List<CenterDict> Contractors { get; internal set; }

        public List<CenterDict> ContractorTypeItems { get; internal set; }

        public List<CenterSalesPerson> SalePersonItems { get; internal set; }

        /// <summary>
        /// Runtype and RunTypeList are two separate List&lt;CenterDict&gt; properties.
        /// </summary>
        public List<CenterDict> Runtype { get; internal set; }

        public List<CenterDict> Drivetypecompanyitems { get; internal set; }

        public List<CenterSingleWellSizeDict> SizeDicts { get; internal set; }

        public List<CenterDict> MfgList { get; internal set; }

        public List<CenterDict> DriverTypeItems { get; internal set; }

        /// <summary>
        /// Each bit dull list is kept apart under its own suffix (B, D, G, I, L, O, OC, RP), all
        /// typed as CenterDict.
        /// </summary>
        public List<CenterDict> BitDullListB { get; internal set; }

        public List<CenterDict> BitDullListD { get; internal set; }

        public List<CenterDict> BitDullListG { get; internal set; }

        public List<CenterDict> BitDullListI { get; internal set; }

        public List<CenterDict> BitDullListL { get; internal set; }

        public List<CenterDict> BitDullListO { get; internal set; }

        public List<CenterDict> BitDullListOC { get; internal set; }

        public List<CenterDict> BitDullListRP { get; internal set; }

        public ClientSingleWell SingleWellInfo { get; internal set; }

        public IEnumerable<ClientSingleWellDetail> SingleWellDetails { get; internal set; }

        public List<CenterDict> RunTypeList { get; internal set; }

        public CenterParentArea AreaInfo { get; internal set; }

        /// <summary>
        /// The UnitList properties, from FlowRatesUnitList through MwsUnitList, each hold the unit
        /// choices for one measured quantity.
        /// </summary>
        public List<CenterDict> FlowRatesUnitList { get; internal set; }

        public List<CenterDict> SppsUnitList { get; internal set; }

        public List<CenterDict> DhRpmsUnitList { get; internal set; }

        public List<CenterDict> SurfacesUnitList { get; internal set; }

        public List<CenterDict> TorquesUnitList { get; internal set; }

        public List<CenterDict> WobsUnitList { get; internal set; }

        public List<CenterDict> MdsUnitList { get; internal set; }

        public List<CenterDict> RopsUnitList { get; internal set; }

        public List<CenterDict> MwsUnitList { get; internal set; }
    }
}
