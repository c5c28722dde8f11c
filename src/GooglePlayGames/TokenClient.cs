/*
 * Token access contract. Email has a synchronous overload and a callback overload, whose callback
 * also receives a CommonStatusCodes value.
 */
using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames {
    internal interface TokenClient {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
