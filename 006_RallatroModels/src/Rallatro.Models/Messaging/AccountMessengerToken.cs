/*
 * MessengerToken holds a type and a required non-empty token; AccountMessengerToken adds a long Id
 * and an account id.
 */
using Rallatro.Core.Messaging;

namespace Rallatro.Models.Messaging
{
    public class AccountMessengerToken : MessengerToken
    {
        public long Id { get; set; }
        public int AccountId { get; set; }
    }

    public class MessengerToken
    {
        public MessengerTokenType TokenType { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MinLength(1)]
        public string Token { get; set; }
    }
}
