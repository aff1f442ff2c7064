/*
 * Parses lobby search replies into PBUser and PBFriend lists and raises the lobby events.
 * BaseLobbyResponse holds the searching user and the filter, and provides the helpers that walk
 * each returned document. OppnSearchResponse reads both the "all" and "friends" sections, while
 * RandomOppnSearchResponse reads only "random". Any document value without dedicated handling is
 * copied as a string into the object's attribute dictionary.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Events;
using Miveria.Internal.Modules;

namespace Miveria.Internal.Modules.Lobby
{
    internal class BaseLobbyResponse : BaseResponse
    {
        protected PBUser user;
        protected LobbyFilter filter;

        public BaseLobbyResponse(PBUser user, LobbyFilter filter, BaseRequest request) : base(request)
        {
            this.user = user;
            this.filter = filter;
        }


        protected void parse_oppns(ref List<object> oppns, ref List<PBUser> oppn_list)
        {
            foreach(var docObj in oppns)
            {
                var doc = (Dictionary<string, object>)docObj;

                object mode = null;
                object id = null;
                // TryGetValue leaves mode or id null when the key is missing, so the PBUser is
                // built with null rather than this line throwing.
                doc.TryGetValue("mode", out mode);
                doc.TryGetValue("id", out id);

                var oppn = new PBUser((string)mode, (string)id);
                // update_scores receives the whole document. "profile_scores" is skipped in the
                // loop below, so it never lands in _attribs.
                oppn.update_scores(doc);

                foreach(var kvp in doc)
                {
                    // Special keys are matched after ToLower, so "IS_BOT" is handled as is_bot.
                    // Other keys are stored with their original casing.
                    switch(kvp.Key.ToLower())
                    {
                        case "mode" : break;
                        case "id" : break;
                        case "profile_scores" : break;
                        // is_bot is accepted as either a JSON bool or a string. The strings
                        // "true", "True" and "TRUE" give true, and any other string gives false.
                        case "is_bot" :
                                if(kvp.Value.GetType() == typeof(string))
                                {
                                    oppn.is_bot = ((string)kvp.Value).Equals("true", StringComparison.OrdinalIgnoreCase);
                                }
                                else
                                {
                                    oppn.is_bot = (bool)kvp.Value;
                                }
                                break;
                        // Every other value is cast to string, so a number or nested object throws
                        // InvalidCastException. An existing entry is overwritten instead of Add
                        // throwing on the duplicate.
                        default:
                                if(oppn._attribs.ContainsKey(kvp.Key))
                                {
                                    oppn._attribs[kvp.Key] = (string)kvp.Value;
                                }
                                else
                                {
                                    oppn._attribs.Add(kvp.Key, (string)kvp.Value);
                                }
                                break;
                    }
                }

                oppn_list.Add(oppn);
            }
        }

        protected void parse_friends(ref List<object> friend_data, ref List<PBFriend> friend_list)
        {
            foreach(var frObj in friend_data)
            {
                var doc = (Dictionary<string, object>)frObj;
                PBFriend friend;
                // Friends are parsed against the searching user, whose mode fills in any friend
                // document that lacks one.
                parse_one_friend(this.user, ref doc, out friend);
                friend_list.Add(friend);
            }
        }

        protected void parse_one_friend(PBUser user, ref Dictionary<string, object> friend_data, out PBFriend friend)
        {
            friend = new PBFriend();

            string friend_mode = null;
            if(friend_data.ContainsKey("mode"))
            {
                friend_mode = (string)friend_data["mode"];
            }
            else
            {
                friend_mode = user.mode;
            }

            // "id", "status" and "picture" are required, and a missing key throws
            // KeyNotFoundException.
            string friend_id = (string)friend_data["id"];
            string status = (string)friend_data["status"];
            var picture = (Dictionary<string, object>)friend_data["picture"];

            friend.mode = friend_mode;
            friend.id = friend_id;
            // The status is compared lowercased, so "Unregistered" gives UNREGISTERED. Any other
            // value, including "pending", counts as REGISTERED.
            if(status.ToLower() == "unregistered")
            {
                friend.status = PBFriendStatus.UNREGISTERED;
            }
            else
            {
                friend.status = PBFriendStatus.REGISTERED;
            }
            // The picture URL is read from picture.data.url and stored as attrs["picture_url"].
            var picture_data = (Dictionary<string, object>) picture["data"];

            string picture_url = (string)picture_data["url"];
            friend.attrs.Add("picture_url", picture_url);

            foreach(var kvp in friend_data)
            {
                // Unlike parse_oppns, keys here are matched case-sensitively, so "ID" would be
                // copied into attrs. A "picture_url" key in the document overwrites the URL set
                // above.
                switch(kvp.Key)
                {
                    case "id": break;
                    case "mode": break;
                    case "status": break;
                    case "picture": break;
                    default:
                        if(friend.attrs.ContainsKey(kvp.Key))
                        {
                            friend.attrs[kvp.Key] = (string)kvp.Value;
                        }
                        else
                        {
                            friend.attrs.Add(kvp.Key, (string)kvp.Value);
                        }
                        break;
                }
            }
        }
    }

    internal class OppnSearchResponse : BaseLobbyResponse
    {
        float delta;
        int start;
        int limit = 10;

        public OppnSearchResponse(OppnSearchRequest request, PBUser user, LobbyFilter filter, float delta, int start, int limit) : base(user, filter, request)
        {
            this.delta = delta;
            this.start = start;
            this.limit = limit;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                // Both the "all" and "friends" sections must exist, each with a "data" list, or
                // Parse throws.
                var data = (Dictionary<string, object>) raw_data;

                var all = (Dictionary<string, object>) data["all"];
                var oppns_list = (List<object>) all["data"];

                var friends = (Dictionary<string, object>) data["friends"];
                var friend_list = (List<object>) friends["data"];

                var oppns = new List<PBUser>();
                var friend_data = new List<PBFriend>();

                parse_oppns(ref oppns_list, ref oppns);
                parse_friends(ref friend_list, ref friend_data);

                // A single event carries both lists, with TAG last.
                Miveria.Events.Lobby.RaiseEvent("OnOppnsFound", oppns, friend_data, this.request.TAG);
            }

            else
            {
                Miveria.Events.Lobby.RaiseEvent("OnOppnSearchFailed",(PBException)this, this.request.TAG);
            }
        }
    }

    internal class RandomOppnSearchResponse : BaseLobbyResponse
    {
        float delta;
        float epsilon;
        int limit;
        bool exclude_friends;
        bool online_only;

        public RandomOppnSearchResponse(RandomOppnSearchRequest request, PBUser user, LobbyFilter filter, float delta, float epsilon, int limit, bool exclude_friends, bool online_only) : base(user, filter, request)
        {
            this.delta = delta;
            this.epsilon = epsilon;
            this.limit = limit;
            this.exclude_friends = exclude_friends;
            this.online_only = online_only;
        }

        public override void Parse(string output)
        {
            base.Parse(output);

            if(this.status == REQ_STATUS.OK)
            {
                var data = (Dictionary<string, object>)this.raw_data;

                // The random search reads only the "random" section, and its event carries no
                // friends list.
                var random = (Dictionary<string, object>) data["random"];
                var data_list = (List<object>) random["data"];

                var oppns = new List<PBUser>();

                parse_oppns(ref data_list, ref oppns);

                Miveria.Events.Lobby.RaiseEvent("OnRandomOppnsFound", oppns, this.request.TAG);
            }

            else
            {
                Miveria.Events.Lobby.RaiseEvent("OnRandomOppnSearchFailed", (PBException)this, this.request.TAG);
            }
        }
    }
}
