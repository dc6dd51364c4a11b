/*
 * A serializable data record describing a subscriber, with an integer ID, text fields, an active
 * flag and two long timestamps. Each property wraps a private field. The data contract attributes
 * let a DataContractSerializer read and write the record as XML under the declared name and
 * namespace.
 */
using System;
using System.Runtime.Serialization;
namespace Sa2ubcasl2uyxpoxyj85
{
	/// <summary>
	/// The Namespace and Name here fix the XML element name and namespace, so changing either stops
	/// serialized data from matching what peers expect.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://ws.service-vendor.example", Name = "Subscriber")]
	public class Subscriber
	{
		private int id;

		private string sn;

		private string password;

		private string description;

		private bool active;

		private long createTime;

		private long updateTime;

		/// <summary>
		/// DataMember sits on the properties, not the fields, so the serializer goes through these
		/// accessors and uses the property names as element names.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int ID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.id;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// The setter assigns only when the value differs. Nothing else happens on change,
				// so the result is the same as a plain assignment.
				if ((this.id.Equals(value) != true))
				{
					this.id = value;
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string SN
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.sn;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// ReferenceEquals compares object identity, so an equal string from another
				// instance is still assigned. Setting null when the field is already null is
				// skipped.
				if ((object.ReferenceEquals(this.sn, value) != true))
				{
					this.sn = value;
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Password
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.password;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				if ((object.ReferenceEquals(this.password, value) != true))
				{
					this.password = value;
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.description;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				if ((object.ReferenceEquals(this.description, value) != true))
				{
					this.description = value;
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool Active
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.active;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				if ((this.active.Equals(value) != true))
				{
					this.active = value;
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public long CreateTime
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.createTime;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				if ((this.createTime.Equals(value) != true))
				{
					this.createTime = value;
				}
			}
		}

		/// <summary>
		/// Nothing in this type sets UpdateTime when other properties change; callers must set it
		/// themselves.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long UpdateTime
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.updateTime;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				if ((this.updateTime.Equals(value) != true))
				{
					this.updateTime = value;
				}
			}
		}
	}
}
