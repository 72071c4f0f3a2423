/*
 * Declares validation rules for ad fields: titles of 6–25 characters, descriptions of 6–150, and a
 * required image.
 */
namespace VELRORA.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;


    public class AdMetadata
    {
        public int Id { get; set; }
        public string Category { get; set; }

        [StringLength(25, MinimumLength = 6, ErrorMessage = "title should be of length between 6 and 25")]
        [Required]
        public string Title { get; set; }


        [StringLength(150, MinimumLength = 6, ErrorMessage = "Description should be of length between 6 and 150")]
        [Required]
        public string Description { get; set; }


        /// <summary>
        /// The pattern must match the whole value: "120" passes, "12a" fails; an empty value is not
        /// checked.
        /// </summary>
        [RegularExpression("[0-9]+")]
        public string Price { get; set; }


        [Required]
        public string Image { get; set; }

        public Nullable<int> Uid { get; set; }


    }
}
