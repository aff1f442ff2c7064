/*
 * Builds push-notification requests: registering and unregistering a user's device via POST, and
 * fetching a user's notifications with a limit. Each fills "{mode}/{id}" from the user in GetURL,
 * adds its fields in the constructor, and hands the reply to RegisterDeviceResponse,
 * UnregisterDeviceResponse or NotificationResponse.
 */
using System;

using Miveria;

namespace Miveria.Internal.Modules.Notifications
{
    internal class RegisterDeviceRequest : BaseRequest
    {
        PBUser user;
        string os;
        string device_id;

        public RegisterDeviceRequest(PBUser user, string os, string device_id, string TAG = null) : base(REQ_TYPE.HTTP_POST, "notifications/push/{0}/{1}/register", TAG)
        {
            this.user = user;
            this.os = os;
            this.device_id = device_id;
            // Fields are added at construction, so os and device_id are fixed once the request is
            // built.
            this.populate_fields();
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new RegisterDeviceResponse(this);
            res.Parse(output);
            // Returns true regardless of the reply's status; the response class handles the
            // outcome.
            return true;
        }

        private void populate_fields()
        {
            AddField("os", this.os);
            AddField("device_id", this.device_id);
        }
    }

    internal class UnregisterDeviceRequest : BaseRequest
    {
        PBUser user;
        string os;

        public UnregisterDeviceRequest(PBUser user, string os, string TAG = null) : base(REQ_TYPE.HTTP_POST, "notifications/push/{0}/{1}/unregister", TAG)
        {
            this.user = user;
            this.os = os;
            // Only the OS is sent when unregistering, with no device id.
            this.populate_fields();
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new UnregisterDeviceResponse(this);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            AddField("os", this.os);
        }
    }

    internal class NotificationRequest : BaseRequest
    {
        PBUser user;
        int limit = 100;

        /// <summary>
        /// The constructor overwrites the field's initial 100 with the argument. The limit is sent
        /// as a decimal string, for example "100".
        /// </summary>
        public NotificationRequest(PBUser user, int limit = 100, string TAG = null) : base("notifications/{0}/{1}", TAG)
        {
            this.user = user;
            this.limit = limit;
            this.populate_fields();
        }

        public override string GetURL()
        {
            return String.Format(this.req_url, user.mode, user.id);
        }

        public override bool ProcessResponse(string output)
        {
            var res = new NotificationResponse(this, user);
            res.Parse(output);
            return true;
        }

        private void populate_fields()
        {
            AddField("limit", this.limit.ToString());
        }
    }
}
