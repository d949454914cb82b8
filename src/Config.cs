/*
 * Holds one configuration record as three strings (code, name and value), which the service
 * methods below pass whole into stored-procedure parameters of the same names.
 */
namespace M_P_SYSCONFIG
{
    public class Config
    {

        //成员变量
        private string configCode;
        private string configName;
        private string configValues;
        //成员属性
        public string ConfigCode
        {
            get { return configCode; }
            set { configCode = value; }
        }

        public string ConfigName
        {
            get { return configName; }
            set { configName = value; }
        }
        public string ConfigValues
        {
            get { return configValues; }
            set { configValues = value; }
        }
    }
}
