using System;
using System.IO;
using CymeDor.Entity;
using CymeDor.Entity.PlatForm;
using CymeDor.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CymeDor.Tests
{
    /// <summary>
    /// Base of the tests that use CymeDor.db: each test starts on a new database file, created by
    /// the program's own start-up upgrade, with a logged-in user.
    /// </summary>
    public abstract class TestDatabase
    {
        protected static readonly string DbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CymeDor.db");

        protected TestDatabase()
        {
            File.Delete(DbFile);
            DBUpdater.Exec();
            GlobalUser.CurrentUser = new UserLoginInfo { UserCode = "engineer1", UserPsd = "pass1", CurrentLanguage = ELanguage.Chinese };
        }
    }
}
