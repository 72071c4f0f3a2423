/*
 * One row of the ads table, with the price kept as text and the owning User reached through the
 * nullable Uid foreign key. Validation attributes come from AdMetadata.
 */
namespace VELRORA.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [MetadataType(typeof(AdMetadata))]
    public class Ad
    {
        public int Id { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public string Image { get; set; }
        public Nullable<int> Uid { get; set; }

        [ForeignKey("Uid")]
        public virtual User User { get; set; }
    }
}
