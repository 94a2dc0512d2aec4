/*
 * A university offering one Degree in a Province, with two integer merit figures, Merit1 and
 * Merit2.
 */
namespace bootStrapExample.Models
{
    public class University
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Province { get; set; }
        public string Degree { get; set; }
        public int Merit1 { get; set; }
        public int Merit2 { get; set; }
    }
}
