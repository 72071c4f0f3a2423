/*
 * Declares the ad data operations: listing all ads or one user's ads, saving, updating, selecting
 * and removing by id, and searching by name, category or title.
 */
using System.Collections.Generic;
using System.Web;

namespace VELRORA.Models
{
    public interface IAd
    {
        List<Ad> getAllAds();
        List<Ad> getAdsOfAUser(int id);
        void saveAd(Ad a);
        int getCurrentAdId();
        Ad selectAd(int id);
        void updatAd(Ad a);
        List<Ad> searchOnName(string ca);
        List<Ad> searchOnCategory(string ca);
        string[] getAllTitle();
        Ad getAd(int id);
        void removeAd(int id);
        List<Ad> searchByTitle(string ca);
    }
}
