/*
 * Record that a user applied to a university, by name.
 */
namespace bootStrapExample.Models
{
    public class Apply
    {
        public int Id { get; set; }
        public string UniversityName { get; set; }
        public string Username { get; set; }
    }
}
