/*
 * Static entry points for lobby searches. Each builds the matching request from its arguments and
 * executes it immediately. Results come back later through the Miveria.Events.Lobby events rather
 * than as return values. By default, users are compared by level with delta 3, returning ten
 * results, or five for the random search.
 */
using System.Collections;
using System.Collections.Generic;

using Miveria;
using Miveria.Internal.Modules.Lobby;

namespace Miveria.Internal.Modules.Lobby
{
    internal class Manager
    {
        public Manager() {}

        public static void FindOpponents(PBUser user, LobbyFilter filter = LobbyFilter.LEVEL, float delta = 3f, int start = 0, int limit = 10, string TAG = null)
        {
            var request = new OppnSearchRequest(user, filter, delta, start, limit, TAG);
            request.Execute();
        }

        public static void FindRandomOpponents(PBUser user, LobbyFilter filter = LobbyFilter.LEVEL, float delta = 3f, float epsilon = 5f, int limit = 5, bool exclude_friends = false, bool online_only = false, IDictionary<string, string> custom_queries = null, string TAG = null)
        {
            var request = new RandomOppnSearchRequest(user, filter, delta, epsilon, limit, exclude_friends, online_only, custom_queries, TAG);
            request.Execute();
        }
    }
}
