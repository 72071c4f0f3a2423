/*
 * Declares user account operations: credential check, id lookup, name existence check, saving.
 */
using System.Web;

namespace VELRORA.Models
{
    public interface IUser
    {
        bool checkUserName(string name , string passwd);
        int getUserId(string uname);
        bool checkUserName(string uname);
        void saveUser(User u);
    }
}
