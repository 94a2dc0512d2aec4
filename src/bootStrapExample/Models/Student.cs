/*
 * A signed-up student account; SignUpDate is kept as text, not as a date type.
 */
namespace bootStrapExample.Models
{
    public class Student
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string SignUpDate { get; set; }
    }
}
