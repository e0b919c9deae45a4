/*
 * Stores uploaded files as rows, each naming the table and key of the row it belongs to.
 */
using System;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A file attached to a component's row (its table and key).
	/// </summary>
	[Table("attachment", "attachment_key")]
	public class Attachment : Component
	{
		[Column("attachment_key")] public int AttachmentKey { get; set; } = 1;
		[Column("owner_table")] public string OwnerTable { get; set; } = "";
		[Column("owner_key")] public int OwnerKey { get; set; } = 1;
		[Column("file_name")] public string FileName { get; set; } = "";
		[Column("content")] public byte[] Content { get; set; } = new byte[0];

		public static ComponentCollection Of(Component owner)
		{
			ComponentCollection attachments = new ComponentCollection(typeof(Attachment));
			attachments.SetProperty("OwnerTable", MapOf(owner.GetType()).Table);
			attachments.SetProperty("OwnerKey", owner.KeyValue);
			// An unsaved owner (key 1) gets an empty collection. Loading it anyway would list
			// every attachment for that table, because Load drops a filter whose value is 1.
			if (owner.KeyValue > 1)
				attachments.Load();
			return attachments;
		}
	}
}
