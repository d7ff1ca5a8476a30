/*
 * Result types for connecting to the server: a success holding a token and its expiry date, or a
 * notice that a one-time password is required, with the optional time the next one can be
 * requested.
 */
using System;

namespace Rallatro.Networking
{
    public abstract class ServerConnectResult
    {
        protected ServerConnectResult()
        {
        }
    }

    public class ServerConnectSuccessResult : ServerConnectResult
    {
        public string Token { get; }
        public DateTime ExpirationDate { get; }
        
        internal ServerConnectSuccessResult(string token, DateTime expirationDate)
        {
            Token = token;
            ExpirationDate = expirationDate;
        }
    }

    public class ServerMultifactorRequiredResult : ServerConnectResult
    {
        public ServerMultifactorRequiredResult(DateTime? nextPasswordAt)
        {
            NextPasswordAt = nextPasswordAt;
        }

        public DateTime? NextPasswordAt { get; }
    }
}
