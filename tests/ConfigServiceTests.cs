/*
 * Drives ConfigService against the database behind the shared connection and checks only the
 * boolean each call returns.
 */
using Xunit;

namespace M_P_SYSCONFIG
{
    //经MainForm.con连到SQL Server替身
    public class ConfigServiceTests
    {
        /// <summary>
        /// The name is derived from the code, so "add" gives "name of add".
        /// </summary>
        private static Config NewConfig(string code, string values)
        {
            Config config = new Config();
            config.ConfigCode = code;
            config.ConfigName = "name of " + code;
            config.ConfigValues = values;
            return config;
        }

        [Fact]
        public void AddConfigAddsANewCodeOnly()
        {
            ConfigService service = new ConfigService();
            Assert.True(service.AddConfig(NewConfig("add", "1")));
            // A second add with the same code must report false, even with different values.
            Assert.False(service.AddConfig(NewConfig("add", "2")));
        }

        [Fact]
        public void ModifyChangesAnExistingCode()
        {
            ConfigService service = new ConfigService();
            Assert.True(service.AddConfig(NewConfig("modify", "1")));
            Assert.True(service.Modify(NewConfig("modify", "2")));
        }

        [Fact]
        public void DeleteByconfigCodeDeletesAnExistingCodeOnce()
        {
            ConfigService service = new ConfigService();
            Assert.True(service.AddConfig(NewConfig("delete", "1")));
            Assert.True(service.DeleteByconfigCode("delete"));
            // The row is gone after the first delete, so repeating it must return false.
            Assert.False(service.DeleteByconfigCode("delete"));
        }
    }
}
