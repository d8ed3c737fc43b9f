// Stand-in for Firebase Invites (Firebase.Invites): sending an invite only records it here and answers a new invitation id; nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace Firebase.Invites
{
	public class Invite
	{
		public string TitleText;
		public string MessageText;
	}

	public class SendInviteResult
	{
		public IEnumerable<string> InvitationIds;
	}

	public static class FirebaseInvites
	{
		// Every invite sent, in order.
		public static List<Invite> sent = new List<Invite>();

		public static SendInviteResult SendInvite(Invite invite)
		{
			sent.Add(invite);
			return new SendInviteResult { InvitationIds = new[] { Guid.NewGuid().ToString("N") } };
		}
	}
}
