/*
 * Entity Framework data access for ads. Every method opens a new Database1Entities1 context and
 * performs one query or one save. Entities returned by one call are therefore not tracked by the
 * next call's context, and updatAd relies on this when it attaches the passed ad as modified.
 */
namespace VELRORA.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class AdRepositry : IAd
    {
        public List<Ad> getAllAds()
        {

            Database1Entities1 d = new Database1Entities1();
            return ((from ad in d.Ads select ad).ToList());

        }

        public List<Ad> getAdsOfAUser(int id)
        {
            Database1Entities1 d = new Database1Entities1();
            var ads = (from ad in d.Ads where ad.Uid == id select ad).ToList();
           
            return ads;
            
        }


        public void saveAd(Ad a)
        {

            Database1Entities1 d = new Database1Entities1();
            d.Ads.Add(a);

            d.SaveChanges();

        }

        public int getCurrentAdId()
        {
            Database1Entities1 d = new Database1Entities1();
            // Walks every ad id, keeps the last one the query yields, then adds one: ids 3, 5, 7
            // in that order give 8, and an empty table gives 1.
            var q = d.Ads.Select(x => x.Id);
            var j = 0;
            foreach (var i in q)
            {
                j = i;
            }
            j++;


            return j;
        }

        public Ad selectAd(int id)
        {
            Database1Entities1 d = new Database1Entities1();
            Ad ad = d.Ads.Find(id);

            
            return ad;
        }
        public void updatAd(Ad a)
        {
            Database1Entities1 d = new Database1Entities1();

            // Marking the whole entity Modified attaches it and makes SaveChanges write every
            // mapped column, so fields the caller left null are written as null.
            d.Entry(a).State = System.Data.Entity.EntityState.Modified;
            d.SaveChanges();



        }

        public List<Ad> searchOnCategory(string ca)
        {
            Database1Entities1 d = new Database1Entities1();


            // Exact match only: "Car" does not find "Cars".
            var categoryValue = d.Ads.Where(a => a.Category.Equals(ca)).Select(a => a).ToList();

            return categoryValue;

        }
        public List<Ad> searchOnName(string ca)
        {
            Database1Entities1 d = new Database1Entities1();


            var titleValue = d.Ads.Where(a => a.Title.Equals(ca)).Select(a => a).ToList();

            return titleValue;

        }


        public string[] getAllTitle()
        {

            Database1Entities1 d = new Database1Entities1();

            var titleValue = d.Ads.Select(a => new { a.Title }).ToList();
            // The array is sized from the fetched list, so each title fills one slot in query
            // order.
            string[] title = new string[titleValue.Count];
            int i = 0;
            foreach (var o in titleValue)
            {
                title[i]= o.Title;
                i++;

            }
            return title;
        }


        public Ad getAd(int id)
        {
            Database1Entities1 d = new Database1Entities1();
            Ad ad= d.Ads.Find(id);
            return ad;
        }


        public void removeAd(int id)
        {
            Database1Entities1 d = new Database1Entities1();

            Ad ad = d.Ads.Find(id);
            // An unknown id is ignored rather than raising an error.
            if (ad == null)
            {
                return;
            }

            d.Ads.Remove(ad);
            d.SaveChanges();
        }

        public List<Ad> searchByTitle(string ca)
        {
            Database1Entities1 d = new Database1Entities1();


            // Same exact-title filter as searchOnName.
            var titleValue = d.Ads.Where(a => a.Title.Equals(ca)).Select(a => a).ToList();

            return titleValue;

        }

    }
}
