/*
 * A user account row with its name, its Passward text and the ads that point to it through Ad.Uid.
 */
namespace VELRORA.Models
{
    using System.Collections.Generic;

    public class User
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Passward { get; set; }

        public virtual ICollection<Ad> Ads { get; set; }
    }
}
