/*
 * A user row, looked up by UserName for the session, in table "User".
 */
using Abp.Domain.Entities;

namespace WePlatform.Authorization.Users
{
    public class User : Entity<long>
    {
        public string UserName { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string ImagePath { get; set; }
    }
}
