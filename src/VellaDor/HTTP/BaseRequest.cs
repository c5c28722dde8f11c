/*
 * Base of the game server requests. A request names its root, route and method and adds its fields
 * in BeforeSend; Send posts the fields as JSON through WWW on a runner's coroutine, then parses the
 * answer with Newtonsoft.Json into TResponse for Success, or gives Failure the HTTP status and the
 * reason. The environment variable GAME_SERVER_ROOT, when set, is used instead of CustomRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using VellaDor.Zombie;

namespace VellaDor.HTTP
{
    public abstract class BaseRequest<TResponse, TRequest> where TResponse : BaseResponse where TRequest : BaseRequest<TResponse, TRequest>
    {
        private static RoutineRunnerBehaviour runner;

        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        private SuccessDelegate<TResponse> success;

        private FailureDelegate failure;

        public virtual void BeforeSend()
        {
        }

        protected virtual string CustomRoot
        {
            get
            {
                return null;
            }
        }

        // The game holds no credential for the server, so no request sends one.
        protected virtual bool RequireAuthorization
        {
            get
            {
                return true;
            }
        }

        public abstract string Route { get; }

        public abstract HTTPMethods Method { get; }

        protected void AddField(string name, object value)
        {
            fields[name] = value;
        }

        public TRequest Send()
        {
            BeforeSend();
            if (runner == null)
            {
                GameObject runnerObject = new GameObject("HTTPRequestRunner");
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                runner = runnerObject.AddComponent<RoutineRunnerBehaviour>();
            }
            runner.StartCoroutine(DoSend());
            return (TRequest)this;
        }

        public TRequest Success(SuccessDelegate<TResponse> callback)
        {
            success += callback;
            return (TRequest)this;
        }

        public TRequest Failure(FailureDelegate callback)
        {
            failure += callback;
            return (TRequest)this;
        }

        private IEnumerator DoSend()
        {
            string root = Environment.GetEnvironmentVariable("GAME_SERVER_ROOT");
            string url = (string.IsNullOrEmpty(root) ? CustomRoot : root) + Route;
            WWW www;
            if (Method == HTTPMethods.GET)
            {
                www = new WWW(url);
            }
            else
            {
                Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/json" } };
                www = new WWW(url, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(fields)), headers);
            }
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                // The error starts with the HTTP status, as in "404 Not Found"; the code is 0 when no answer came.
                int code;
                int.TryParse(www.error.Split(' ')[0], out code);
                if (failure != null) failure(code, string.IsNullOrEmpty(www.text) ? www.error : www.text);
                yield break;
            }
            TResponse response;
            try
            {
                response = JsonConvert.DeserializeObject<TResponse>(www.text);
            }
            catch (JsonException e)
            {
                if (failure != null) failure(0, e.Message);
                yield break;
            }
            if (success != null) success(response);
        }
    }
}
