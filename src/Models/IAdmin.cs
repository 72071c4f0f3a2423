/*
 * Declares administrator operations: checking credentials, listing users and ads, and deleting
 * users or posts by id.
 */
using System.Collections.Generic;
using System.Web;

namespace VELRORA.Models
{
    public interface IAdmin
    {
        bool checkUserName(string name , string passwd);
        List<User> getUsers();
        List<Ad> showAds();
        void deleteUser(int id);
        void deletePost(int id);
    }
}
