using System.Xml.Serialization;

using SelsaRen.Engine;

namespace SelsaRen.Log.Classes
{
	/// <summary>
	/// Stores information about transaction state
	/// </summary>
	[System.Serializable()]
	public class OptionsTransactionState
	{
		#region Fields

		/// <summary>
		/// Defaults are an empty state list and TimeSpan.MinValue as the minimum duration.
		/// </summary>
		private System.TimeSpan m_minDurationToPass;
		private TransactionState[] m_statesToPass;

		#endregion

		#region Constructor

		public OptionsTransactionState()
		{
			m_statesToPass = new TransactionState[] { };
			m_minDurationToPass = System.TimeSpan.MinValue;
		}

		#endregion

		#region Properties

		/// <summary>
		/// XmlSerializer does not round-trip TimeSpan, so the duration is stored as text through
		/// XmlMinDurationToPass.
		/// </summary>
		[XmlIgnore]
		public System.TimeSpan MinDurationToPass
		{
			get { return m_minDurationToPass; }
			set { m_minDurationToPass = value; }
		}

		public TransactionState[] StatesToPass
		{
			get { return m_statesToPass; }
			set { m_statesToPass = value; }
		}

		[XmlElement("MinDurationToPass")]
		public string XmlMinDurationToPass
		{
			// TimeSpan.ToString uses the constant format, e.g. 90 seconds gives "00:01:30", which
			// TimeSpan.Parse reads back. The MinValue default is written as
			// "-10675199.02:48:05.4775808".
			get { return MinDurationToPass.ToString(); }
			set { MinDurationToPass = System.TimeSpan.Parse(value); }
		}

		#endregion
	}

	/// <summary>
	/// Stores key value pair that can be serialized to the config file
	/// </summary>
	[System.Serializable()]
	public struct KeyValuePairSerializable<TKey, TValue>
	{
		/// <summary>
		/// Used instead of KeyValuePair because its properties are read-only, and XmlSerializer
		/// skips those. Key and Value are XML attributes, so TKey and TValue must be simple types
		/// that XmlSerializer can write as attributes.
		/// </summary>
		TKey m_key;
		TValue m_value;

		public KeyValuePairSerializable(TKey key, TValue value)
		{
			m_key = key;
			m_value = value;
		}

		[XmlAttribute("key")]
		public TKey Key
		{
			get { return m_key; }
			set { m_key = value; }
		}

		[XmlAttribute("value")]
		public TValue Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
	}

	/// <summary>
	/// Represents the item of type <typeparam name="TItem"></typeparam>
	/// that can be selected or unselected.
	/// his is used to show the items inside a listbox that have a checkmark next to it.
	/// </summary>
	public class SelectedItem<TItem>
	{
		private TItem m_item;
		private bool m_selected;

		/// <summary>
		/// Initializes the <see cref="SelectedItem{TItem}"/> instance.
		/// </summary>
		/// <param name="selected"><see langword="true"/> if item is selected;
		/// otherwise, <see langword="false"/>.</param>
		/// <param name="item">The item.</param>
		public SelectedItem(bool selected, TItem item)
		{
			m_selected = selected;
			m_item = item;
		}

		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		/// <value>The item.</value>
		public TItem Item
		{
			get { return m_item; }
			set { m_item = value; }
		}

		/// <summary>
		/// Gets or sets a value if item is selected.
		/// </summary>
		/// <value><see langword="true"/> if item is selected; otherwise, <see langword="false"/>.</value>
		public bool Selected
		{
			get { return m_selected; }
			set { m_selected = value; }
		}
	}
}
