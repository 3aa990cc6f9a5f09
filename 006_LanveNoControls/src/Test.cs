/*
 * Holds one mutable string, which stays null until Name is set.
 */
namespace LanveNo.Controls
{
    public class Test
    {
        private string name;
        public string Name { get => name; set => name = value; }

        public Test()
        {
     
        }
    }
}
