/*
 * Reports the deployment environment name from AppSettings. A missing or empty setting is treated
 * as "Production", and any other value is returned exactly as stored, case included, on every
 * access.
 */
using System;

namespace Galsanex.Platform.Application.Environments
{
    public class EnvironmentsConfig
    {
        private const string _ENVIRONMENTS = "Galsanex.Platform.Application.Objects.Environments.Environment";
        public static string Environment
        {
            get
            {
                string Environment = System.Configuration.ConfigurationManager.AppSettings[_ENVIRONMENTS];
                if (string.IsNullOrEmpty(Environment)) return "Production";
                else return Environment;
            }
        }

    }

}
