/*
 * Brings the PostgreSQL database up to date by running pending embedded SQL scripts through DbUp,
 * and reports the outcome only as a boolean.
 */
using DbUp;
using DbUp.ScriptProviders;
using System.Configuration;
using System.Reflection;

namespace SOLRETOR.Restaurant.Utility.DBUpgrade
{
    public static class DBUpgrade
    {
        public static bool DoUpgrade()
        {
            // Scripts are read only from resources embedded in this assembly, against the
            // "SOLRETOR_RM_CONN" connection string.
            var upgrader = DeployChanges.To.PostgresqlDatabase(
                                ConfigurationManager.ConnectionStrings["SOLRETOR_RM_CONN"].ConnectionString)
                                .WithScriptsEmbeddedInAssembly(Assembly.GetAssembly(typeof(DBUpgrade))).LogToNowhere().Build();

            // When no script is pending, nothing runs and the method reports success.
            if (upgrader.IsUpgradeRequired())
            {
                var upgradeResult = upgrader.PerformUpgrade();

                // The error itself is not passed on, and logging is off, so a caller only sees
                // false.
                return upgradeResult.Successful;
            }
            else return true;
        }
    }
}
