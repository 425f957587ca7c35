/*
 * Backs a form for entering wells, where the location is picked through a five-level cascade:
 * country, big area, oil, oil area and work area. Selecting a level loads the next level's list
 * through commonDataService and clears the selections below it. Picking a work area while no oil
 * area is chosen walks up its parent chain and selects each ancestor level in turn. BtnContinue
 * queues copies of the current well in TempData, and SaveWellName validates the well, inserts or
 * updates it, inserts the queued wells and then broadcasts a reload message. InitEditData loads a
 * stored well and rebuilds the cascade from its area code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Threading;
using CymeDor.Common;
using DevExpress.Xpf.Editors;
using CymeDor.Services;
using CymeDor.Entity;
using System.Collections.Concurrent;

namespace CymeDor.Client.ViewModel
{
    public class CreateWellViewModel : ClientViewModel
    {
        /// <summary>
        /// Holds the first instance whose LoadData ran, and later instances never replace it. The
        /// static DelItem command works through this field.
        /// </summary>
        private static CreateWellViewModel instance = null;
        CommonDataService commonDataService = Utility.CreateInstance<CommonDataService>();
        ClientWellNameService wellNameSerive = Utility.CreateInstance<ClientWellNameService>();

        /// <summary>
        /// Starts as WaitSubmit; the records ResetData and SaveWellName later put in its place
        /// leave the audit status unset.
        /// </summary>
        ClientWellName wellInfo = new ClientWellName() { AuditStatus = EAuditStatus.WaitSubmit };

        public CreateWellViewModel()
        {
            // Fills the country list and the full work area list up front. A work area can
            // therefore be picked before any parent level is chosen.
            LoadData();
        }

        private void LoadData()
        {
            if (instance == null)
                instance = this;
            List<CenterArea> cityList = commonDataService.GetAreaList(EAreaLevel.Country, "");
            CityList = new ObservableCollection<CenterArea>(cityList);
            List<CenterArea> workAreaList = commonDataService.GetAreaList(EAreaLevel.WorkerArea, "");
            WorkAreaList = new ObservableCollection<CenterArea>(workAreaList);
        }
     
        public void ResetData()
        {
            // Any wells queued with BtnContinue are discarded.
            TempData?.Clear();
            WellInfo = new ClientWellName();
            SelectedWorkerArea = null;
            //重置区域选中框数值
            SelectedArea = null;
            // Clearing SelectedArea does not cascade, because its setter only acts on a non-null
            // value. Clearing SelectedBigArea, however, nulls OilList and SelectedOilList, and
            // those setters clear the oil area and work area levels in turn.
            SelectedBigArea = null;
            SelectedOilArea = null;
            SelectedOilList = null;
            SelectedOilArea = null;
        }

        private ObservableCollection<CenterArea> cityList;
        /// <summary>
        /// 国家数据集
        /// </summary>
        public ObservableCollection<CenterArea> CityList
        {
            get { return cityList; }
            set
            {
                if (cityList != value)
                {
                    cityList = value;
                    RaisePropertyChanged("CityList");
                }
            }
        }

        private CenterArea seletedArea;

        //得到区域选中值
        public CenterArea SelectedArea
        {
            set
            {
                if (seletedArea != value)
                {
                    seletedArea = value;
                    // A null country only stores the null: BigAreaList and the lower selections
                    // are left as they were.
                    if (seletedArea != null)
                    {
                        // A new country clears the big area chosen earlier, and with it the
                        // levels below, then reloads BigAreaList.
                        SelectedBigArea = null;
                        var list = GetAreaData(EAreaLevel.BigArea, seletedArea.AreaCode);
                        BigAreaList = new ObservableCollection<CenterArea>(list);
                    }
                    RaisePropertyChanged("SelectedArea");
                }
            }
            get
            {
                return seletedArea;
            }
        }

        private ObservableCollection<CenterArea> bigAreaList;
        /// <summary>
        /// 大区数据集
        /// </summary>
        public ObservableCollection<CenterArea> BigAreaList
        {
            get { return bigAreaList; }
            set
            {
                if (bigAreaList != value)
                {
                    bigAreaList = value;
                    RaisePropertyChanged("BigAreaList");
                }
            }
        }

        private CenterArea selectedBigArea;

        /// <summary>
        /// 大区选中值
        /// </summary>
        public CenterArea SelectedBigArea
        {
            get { return selectedBigArea; }
            set
            {
                if (selectedBigArea != value)
                {
                    selectedBigArea = value;
                    // With no big area, the oil list is dropped and the oil selection cleared, and
                    // that setter clears the levels beneath it.
                    if (selectedBigArea == null)
                    {
                        OilList = null;
                        SelectedOilList = null;
                    }
                    else
                    {
                        // The oil selection is cleared before OilList is replaced, so the lower
                        // levels are emptied before the new list arrives.
                        SelectedOilList = null;
                        var list = GetAreaData(EAreaLevel.Oil, selectedBigArea.AreaCode);
                        OilList = new ObservableCollection<CenterArea>(list);
                    }

                    RaisePropertyChanged("SelectedBigArea");
                }
            }
        }

        private ObservableCollection<CenterArea> oilList;

        public ObservableCollection<CenterArea> OilList
        {
            get { return oilList; }
            set
            {
                if (oilList != value)
                {
                    oilList = value;
                    RaisePropertyChanged("OilList");
                }
            }
        }


        private CenterArea selectedOilList;

        public CenterArea SelectedOilList
        {
            get { return selectedOilList; }
            set
            {
                if (selectedOilList != value)
                {
                    selectedOilList = value;

                    // Same cascade one level down: no oil means no oil area list, and clearing the
                    // oil area clears the work area.
                    if (selectedOilList == null)
                    {
                        OilAreaList = null;
                        SelectedOilArea = null;
                    }
                    else
                    {
                        // The old oil area is dropped before OilAreaList is reloaded for the
                        // chosen oil.
                        SelectedOilArea = null;
                        var list = GetAreaData(EAreaLevel.OilArea, selectedOilList.AreaCode);
                        OilAreaList = new ObservableCollection<CenterArea>(list);
                    }


                    RaisePropertyChanged("SelectedOilList");
                }
            }
        }

        /// <summary>
        /// Order matters here: ResetData can leave WorkAreaList null through the cascade, and
        /// LoadData then puts fresh country and work area lists back.
        /// </summary>
        internal void InitData()
        {
            ResetData();
            LoadData();
        }

        private ObservableCollection<CenterArea> oilAreaList;

        public ObservableCollection<CenterArea> OilAreaList
        {
            get { return oilAreaList; }
            set
            {
                if (oilAreaList != value)
                {
                    oilAreaList = value;
                    RaisePropertyChanged("OilAreaList");
                }
            }
        }

        private CenterArea selectedOilArea;

        public CenterArea SelectedOilArea
        {
            get { return selectedOilArea; }
            set
            {
                if (selectedOilArea != value)
                {
                    selectedOilArea = value;
                    if (selectedOilArea == null)
                    {
                        // Setting WorkAreaList to null also clears SelectedWorkerArea through its
                        // setter.
                        WorkAreaList = null;
                        SelectedWorkerArea = null;
                    }
                    else
                    {
                        // The work area is cleared before WorkAreaList is rebuilt, so no old
                        // selection refers to a list being changed.
                        SelectedWorkerArea = null;
                        var list = GetAreaData(EAreaLevel.WorkerArea, selectedOilArea.AreaCode);
                        // The existing CenterArea objects are reused rather than swapped for the
                        // fetched ones, so a bound selection keeps matching by reference. A
                        // fetched code that is not in the old list adds the fetched object.
                        if (WorkAreaList != null && WorkAreaList.Any())
                        {
                            // The old items are copied out first because Clear empties the
                            // collection the lookup needs. For example, if the old list holds
                            // codes A and B and the fetch returns B and C, the new list holds the
                            // old B object followed by the fetched C.
                            CenterArea[] workCenterAreas = new CenterArea[WorkAreaList.Count];
                            WorkAreaList.CopyTo(workCenterAreas, 0);
                            WorkAreaList.Clear();
                            foreach (var item in list)
                            {
                                CenterArea area = workCenterAreas.FirstOrDefault(x => x.AreaCode == item.AreaCode) ?? item;
                                WorkAreaList.Add(area);
                            }
                        }
                        else
                        {
                            WorkAreaList = new ObservableCollection<CenterArea>(list);
                        }
                    }
                    RaisePropertyChanged("SelectedOilArea");
                }
            }
        }

        private ObservableCollection<CenterArea> workAreaList;

        public ObservableCollection<CenterArea> WorkAreaList
        {
            get { return workAreaList; }
            set
            {
                if (workAreaList != value)
                {
                    workAreaList =value;
                    RaisePropertyChanged("WorkAreaList");
                    // Only an existing selection is re-matched, by AreaCode, against the new list.
                    if (SelectedWorkerArea != null)
                    {
                        // The selection is cleared when the new list is null or has no entry with
                        // the selected work area's code.
                        SelectedWorkerArea = workAreaList?.FirstOrDefault(x => x.AreaCode == SelectedWorkerArea.AreaCode);
                    }
                }
            }
        }

        private CenterArea selectedWorkerArea;
        public CenterArea SelectedWorkerArea
        {
            get { return selectedWorkerArea; }
            set
            {
                if (selectedWorkerArea != value)
                {
                    // Going from no work area to one runs SelectWorkerAreaChange first. That can
                    // rebuild WorkAreaList through the oil area setter. The stored value is then
                    // the list's own item with the same SysNo, so the selection refers to the
                    // list's object, or is null if that SysNo is absent. Switching directly
                    // between two work areas just stores the value.
                    if (selectedWorkerArea == null && value != null)
                    {
                        SelectWorkerAreaChange(value);
                        this.selectedWorkerArea = WorkAreaList.FirstOrDefault(r=>r.SysNo==value.SysNo);
                    }
                    else
                    {
                        this.selectedWorkerArea = value;
                    }
                    RaisePropertyChanged("SelectedWorkerArea");
                }
            }
        }

        public ClientWellName WellInfo
        {
            get { return wellInfo; }
            set
            {
                if (wellInfo != value)
                {
                    wellInfo = value;
                    RaisePropertyChanged("WellInfo");
                }
            }
        }

        private ObservableCollection<ClientWellName> tempData = new ObservableCollection<ClientWellName>();

        public ObservableCollection<ClientWellName> TempData
        {
            get { return tempData; }
            set
            {
                if (tempData != value)
                {
                    tempData = value;
                    RaisePropertyChanged("TempData");
                }
            }
        }

        private RelayCommand btnContinue;

        public RelayCommand BtnContinue
        {
            get
            {
                if (btnContinue == null)
                {
                    // The form's selected work area supplies the well's AreaCode before
                    // validation, because CheckWellName requires it. When validation fails the
                    // command simply returns without showing the message. On success a clone goes
                    // into TempData and only ChineseName is blanked, so the next well keeps the
                    // area and the other fields.
                    btnContinue = new RelayCommand(() =>
                    {
                        wellInfo.AreaCode = selectedWorkerArea?.AreaCode;
                        if (!string.IsNullOrWhiteSpace(CheckWellName(wellInfo)))
                        {
                            return;
                        }
                        ClientWellName wellNameData = (ClientWellName)WellInfo.Clone();
                        TempData.Add(wellNameData);
                        WellInfo.ChineseName = string.Empty;
                    });
                }
                return btnContinue;
            }
        }

        private static RelayCommand<ClientWellName> delItem;

        public static RelayCommand<ClientWellName> DelItem
        {
            get
            {
                if (delItem == null)
                {
                    // This always acts on the static instance's TempData. Removing an item that is
                    // not in the list does nothing.
                    delItem = new RelayCommand<ClientWellName>((item) =>
                    {
                        instance.TempData.Remove(item);
                    });
                }
                return delItem;
            }
        }

        private RelayCommand resetCmd;

        public RelayCommand ResetCmd
        {
            get
            {
                if (resetCmd == null)
                {
                    resetCmd = new RelayCommand(() =>
                    {
                        ResetData();
                    });
                }
                return resetCmd;
            }
        }

        private Visibility resetVisibility;

        public Visibility ResetVisibility
        {
            get { return resetVisibility; }
            set
            {
                if (resetVisibility != value)
                {
                    resetVisibility = value;
                    RaisePropertyChanged("ResetVisibility");
                }
            }
        }



        /// <summary>
        /// Runs only while no oil area is selected. It fetches the work area's ancestors, then
        /// selects country, big area, oil and oil area top-down by SysNo. Each setter loads the
        /// list that the next step searches, and the chain stops at the first level whose selection
        /// ends up null. For example, if the country is found but the big area's SysNo is not in
        /// BigAreaList, the oil and oil area steps are skipped.
        /// </summary>
        private void SelectWorkerAreaChange(CenterArea selectedWorkerAreaValue)
        {
            if (selectedWorkerAreaValue != null && SelectedOilArea == null)
            {
                CenterParentArea areas = commonDataService.GetParentAreaList(selectedWorkerAreaValue.AreaCode, EAreaLevel.WorkerArea);
                SelectedArea = CityList?.FirstOrDefault(x => x.SysNo == areas?.CountryLevel?.SysNo);
                if (SelectedArea != null)
                {
                    SelectedBigArea = BigAreaList?.FirstOrDefault(x => x.SysNo == areas?.BigAreaLevel?.SysNo);
                }
                if (SelectedBigArea != null)
                {
                    SelectedOilList = OilList?.FirstOrDefault(x => x.SysNo == areas?.OilLevel?.SysNo);
                }
                if (SelectedOilList != null)
                {
                    SelectedOilArea = OilAreaList?.FirstOrDefault(x => x.SysNo == areas?.OilAreaLevel?.SysNo);
                }
            }
        }

        /// <summary>
        /// 效验井基础数据
        /// </summary>
        /// <returns></returns>
        public string CheckWellName(ClientWellName clientWell)
        {
            // Returns the message key for the first failed check, in the order country, big area,
            // oil, oil area, the well's area code, name, longitude, latitude, or an empty string
            // when all pass. The area checks read the form's selections, not fields of clientWell.
            // Coordinates are optional: a blank longitude passes, and only a non-blank one must
            // satisfy IsLongitude.
            if (SelectedArea == null || string.IsNullOrWhiteSpace(SelectedArea.AreaCode))
            {
                return ShowMessageKey.Message_CountryNoSelected;
            }
            if (SelectedBigArea == null || string.IsNullOrWhiteSpace(SelectedBigArea.AreaCode))
            {
                return ShowMessageKey.Message_BigAreaNoSelected;
            }
            if (SelectedOilList == null || string.IsNullOrWhiteSpace(SelectedOilList.AreaCode))
            {
                return ShowMessageKey.Message_OilNoSelected;
            }
            if (SelectedOilArea == null || string.IsNullOrWhiteSpace(SelectedOilArea.AreaCode))
            {
                return ShowMessageKey.Message_OilAreaNoSelected;
            }
            if (string.IsNullOrWhiteSpace(clientWell.AreaCode))
            {
                return ShowMessageKey.Message_AreaNoSelected;
            }
            if (string.IsNullOrWhiteSpace(clientWell.ChineseName))
            {
                return ShowMessageKey.Message_WellChineseNameEmpty;
            }
            if (!string.IsNullOrWhiteSpace(clientWell.Welllng) && !FiledValidateHelper.IsLongitude(clientWell.Welllng))
            {
                return ShowMessageKey.Message_WelllngInvalid;
            }
            if (!string.IsNullOrWhiteSpace(clientWell.Welllat) && !FiledValidateHelper.IsLatitude(clientWell.Welllat))
            {
                return ShowMessageKey.Message_WelllatInvalid;
            }
            return string.Empty;
        }

        /// <summary>
        /// 保存井场基础数据
        /// </summary>
        /// <returns></returns>
        public bool SaveWellName()
        {
            // Like BtnContinue, the well takes the selected work area's code before validation. A
            // validation failure is shown to the user and returns false.
            wellInfo.AreaCode = selectedWorkerArea?.AreaCode;
            bool executeStatues = false;
            string msg = CheckWellName(wellInfo);
            if (!string.IsNullOrWhiteSpace(msg))
            {
                ClientHelper.ShowInfoMessageBox(msg);
                return executeStatues;
            }
            // Saving a returned record resubmits it: the status goes back to WaitSubmit and the
            // centre's return message is cleared.
            if (WellInfo.AuditStatus == EAuditStatus.Fail)
            {
                wellInfo.AuditStatus = EAuditStatus.WaitSubmit;
                wellInfo.CenterBackMsg = string.Empty;
            }
            // A SysNo below 1 marks a new record to insert, and otherwise the record is updated. A
            // positive result counts as success and is stored back into SysNo in both cases. A
            // non-positive result returns false without a message.
            int value = WellInfo.SysNo < 1 ? wellNameSerive.Insert(WellInfo) : wellNameSerive.Update(WellInfo);
            if (value > 0)
            {
                executeStatues = true;
                WellInfo.SysNo = value;
            }
            if (executeStatues)
            {
                // The wells queued with BtnContinue are saved with this one.
                TempData.ToList().ForEach(r => wellNameSerive.Insert(r));
                TempData.Clear();
                // The reload message uses the same string as both content and token. It is sent
                // from a separate task, so SaveWellName does not wait for the receivers.
                Task.Factory.StartNew(() =>
                {
                    Messenger.Default.Send(StringKey.ReloadWellData, StringKey.ReloadWellData);
                });
                string areacode = selectedWorkerArea?.AreaCode;
                // The next blank well starts in the same work area, and the cascade selections are
                // left in place.
                WellInfo = new ClientWellName() { AreaCode = areacode };
                ClientHelper.ShowInfoMessageBox(ShowMessageKey.Message_SaveSuccess);
                return executeStatues;
            }
            return executeStatues;
        }

        /// <summary>
        /// 获取地区数据
        /// </summary>
        /// <param name="areaLevel"></param>
        /// <param name="parientcode"></param>
        /// <returns></returns>
        private List<CenterArea> GetAreaData(EAreaLevel areaLevel, string parientcode)
        {
            // Thin wrapper: every cascade level loads its children through this single call, keyed
            // by level and parent code.
            List<CenterArea> lists = commonDataService.GetAreaList(areaLevel, parientcode);
            return lists;
        }

        /// <summary>
        /// 初始化编辑数据
        /// </summary>
        /// <param name="sysNo"></param>
        public void InitEditData(int sysNo)
        {
            // The reset empties the queue and selections before loading. The reset button is then
            // hidden, the stored well is loaded, and its parent chain is looked up from its
            // AreaCode.
            ResetData();
            ResetVisibility = Visibility.Hidden;
            WellInfo = wellNameSerive.LoadDataBySysNo(sysNo);
            CenterParentArea areas = commonDataService.GetParentAreaList(WellInfo.AreaCode, EAreaLevel.WorkerArea);
            SelectedArea = CityList?.FirstOrDefault(x => x.SysNo == areas?.CountryLevel?.SysNo);
            // Each level is tried only if the previous level's setter produced a list, since those
            // setters load the lists searched here. The order must stay top-down.
            if (BigAreaList != null)
            {
                SelectedBigArea = BigAreaList?.FirstOrDefault(x => x.SysNo == areas?.BigAreaLevel?.SysNo);
            }
            if (OilList != null)
            {
                SelectedOilList = OilList?.FirstOrDefault(x => x.SysNo == areas?.OilLevel?.SysNo);
            }
            if (OilAreaList != null)
            {
                SelectedOilArea = OilAreaList?.FirstOrDefault(x => x.SysNo == areas?.OilAreaLevel?.SysNo);
            }
             
            // By now the oil area setter has rebuilt WorkAreaList. If the oil area was found,
            // SelectWorkerAreaChange does no lookup, because an oil area is already selected.
            if (WorkAreaList != null)
            {
                SelectedWorkerArea = WorkAreaList?.FirstOrDefault(x => x.SysNo == areas?.WorkerAreaLevel?.SysNo);
            }
        }
    }
}
