/*
 * Admin operations over the same database: checking credentials, listing users and ads, and
 * deleting users or single ads, each on a fresh context.
 */
namespace VELRORA.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class AdminRepositry : IAdmin
    {
        public bool checkUserName(string uname,string passward)
        {

            Database1Entities1 d = new Database1Entities1();

            // Counts admins matching both name and password; any count above zero means the login
            // succeeds.
            int c = d.Admins.Where(u => u.UserName.Equals(uname) && u.Passward.Equals(passward)).Count();
            if (c > 0)
            {
                return true;
            }
            else
            {

                return false;
            }

        }

        public List<User> getUsers()
        {
            Database1Entities1 d = new Database1Entities1();

            return d.Users.ToList();
        }
        public void deleteUser(int id)
        {
            Database1Entities1 d = new Database1Entities1();

            User u = d.Users.Find(id);
            if (u == null)
            {
                return;
            }

            // Copies the user's ads into a list first, because removing them from the set while
            // enumerating the navigation collection would change it mid-loop.
            List<Ad> ads = u.Ads.ToList();

            foreach (Ad j in ads)
            {
                d.Ads.Remove(j);
            }

            d.Users.Remove(u);


            // One SaveChanges writes the ad and user deletions together, so the ads are removed in
            // the same batch as their owner.
            d.SaveChanges();

        }

        public List<Ad> showAds()
        {
            Database1Entities1 d= new Database1Entities1();

            return d.Ads.ToList();
        }
        public void deletePost(int id)
        {

            Database1Entities1 d = new Database1Entities1();

            Ad ad = d.Ads.Find(id);
            if (ad == null)
            {
                return;
            }

            d.Ads.Remove(ad);
            d.SaveChanges();
        }
    }
}
