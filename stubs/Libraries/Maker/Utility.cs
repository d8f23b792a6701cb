// Stand-in for the maker's ZalsatiaUtilities library, which no registry serves. Utility gives the
// database login that PodosatDataProvider.MyConnectionString puts into the connection string; here
// it comes from the calling program's app settings DatabaseUserID and DatabasePassword.
using System.Configuration;

namespace ZalsatiaUtilities
{
    public class Utility
    {
        public string DatabaseUserID => ConfigurationManager.AppSettings["DatabaseUserID"];

        public string DatabasePassword => ConfigurationManager.AppSettings["DatabasePassword"];
    }
}
