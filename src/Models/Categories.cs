/*
 * Category record with a parent id and a weight. It holds a list of its products, which starts
 * empty rather than null.
 */
namespace Web1.Models
{
    public class Categories
    {
        public int Id { get; set; }
        public int IdParent { get; set; }
        public int Weight { get; set; }
        public string? CategoryName { get; set; }
        public string? CategoryDescription{ get; set; }

        public List<Products> Products { get; set; } = new();
        public Categories() { }
    }
}
