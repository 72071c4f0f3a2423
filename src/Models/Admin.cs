/*
 * Id, UserName and Passward text of one admin row.
 */
namespace VELRORA.Models
{
    public class Admin
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Passward { get; set; }
    }
}
