/*
 * A Quartz job that runs the center audit-result sync, passing it three callbacks that each
 * broadcast a reload message on a background task. DisallowConcurrentExecution stops Quartz from
 * overlapping runs of this job. Execute does its work synchronously and returns a completed task
 * in every case.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using CymeDor.Common;
using CymeDor.Entity;
using CymeDor.Services;
using Quartz;

namespace CymeDor.Client
{
    [DisallowConcurrentExecution]
    public class SyncDataJob : IJob
    {
        readonly CenterDataSyncService centerDataService=new CenterDataSyncService();
        public Task Execute(IJobExecutionContext context)
        {

            // Each callback returns at once and sends its message on a pool thread, so message
            // receivers do not hold up the sync. The same key serves as both content and token.
            Action reloadWellInfo = () =>
            {
                Task.Factory.StartNew(() =>
                {
                    Messenger.Default.Send(StringKey.ReloadWellData, StringKey.ReloadWellData);
                });

            };
            Action reloadBitInfo = () =>
            {
                Task.Factory.StartNew(() =>
                {
                    Messenger.Default.Send(StringKey.ReloadDrillingBit, StringKey.ReloadDrillingBit);
                });
            };
            Action reloadDrillingRecord = () =>
            {
                Task.Factory.StartNew(() =>
                {
                    Messenger.Default.Send(StringKey.ReloadRecords, StringKey.ReloadRecords);
                });
            };
            try
            {
                //调用同步方法
                if (string.IsNullOrWhiteSpace(GlobalUser.CurrentUser.UserCode))
                {
                    // Without a current user code, no sync is attempted.
                    return Task.CompletedTask;
                }
                centerDataService.CenterAuditResultSync(reloadWellInfo, reloadBitInfo, reloadDrillingRecord);
            }
            catch (Exception)
            {
            }
            // Exceptions from the sync are discarded, so the scheduler sees a normal completion.
            return Task.CompletedTask;
        }
    }
}
