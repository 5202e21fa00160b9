/*
 * Product record with price, stock count and favourite flag, linked to a category by IdCategory
 * and by a navigation property.
 */
namespace Web1.Models
{
    public class Products
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public int IdCategory { get; set; }
        /// <summary>
        /// Weight, Price and Available are ushort, so each lies in the range 0 to 65535.
        /// </summary>
        public ushort Weight { get; set; }
        public string? ShortDescription { get; set; }
        public string? LongDescription { get; set; }
        public string? ProductPicture { get; set; }
        public ushort Price { get; set; }
        public bool IsFavourite { get; set; }
        public ushort Available { get; set; }

        public virtual Categories Category { get; set; }
    }
}
