/*
 * Implements the user operations against the Users set; each method makes its own
 * Database1Entities1 context and either queries it or adds a row.
 */
using System;
using System.Linq;
using System.Web;

namespace VELRORA.Models
{
    public class UserRepositry : IUser
    {
        public bool checkUserName(string uname , string passward) {

            Database1Entities1 dbObj = new Database1Entities1();
            // True only when some row matches both user name and password; any count above zero
            // counts.
            int count = (from u in dbObj.Users where u.UserName.Equals(uname) && u.Passward.Equals(passward) select u).Count();
            if(count > 0)
            {
                return true;
            }
            return false;
        }

        public int getUserId(string uname)
        {
            Database1Entities1 dbObj = new Database1Entities1();
            var query = from g in dbObj.Users where g.UserName.Equals(uname) select new { g.Id, g.UserName };
            // Stays 0 when no row has this name; with duplicate names the last row enumerated
            // wins.
            int id = 0;
            foreach (var t in query) id = t.Id;
            return id;
        }
        public bool checkUserName(string uname)
        {

            Database1Entities1 dbObj = new Database1Entities1();
            int count = (from x in dbObj.Users where x.UserName.Equals(uname) select x).Count();
            if (count > 0)
            {
                return true;
            }
            return false;
        }
        public void saveUser(User u)
        {
            Database1Entities1 dbObj = new Database1Entities1();
            dbObj.Users.Add(u);
            // Without SaveChanges the added user is never written.
            dbObj.SaveChanges();
        }
    }
}
