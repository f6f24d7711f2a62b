// Stand-in for the program's sign-in, which is not rebuilt: the signed-in user is the account that runs the program.
using System;

namespace Datenbank.Login
{
    public class frm_login
    {
        static frm_login _instance;
        public string User = Environment.UserName;

        public static frm_login Instance() => _instance ??= new frm_login();
    }
}
