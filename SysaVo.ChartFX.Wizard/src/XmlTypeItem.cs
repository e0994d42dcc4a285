/*
 * Wraps an XML node whose TEXT attribute gives the display text; an optional ShowIcon attribute
 * turns the icon off unless it equals "True". Enumerating the item yields XmlNode children. For a
 * TYPES node it yields the children of each group child in turn; for any other node it yields the
 * node's direct children.
 */
using System;
using System.Collections;
using System.Xml;

namespace SysaVo.ChartFX.Wizard
{
	//***************************************************
	internal sealed class XmlTypeItem : IEnumerable
	{
		XmlNode m_node;
		string m_strText;
		bool m_bShowIcon = true;

		public XmlTypeItem(XmlNode node)
		{
			m_node = node;
			// TEXT is read unconditionally, and ToString returns it so list controls show it as
			// the item's label.
			m_strText = node.Attributes["TEXT"].Value;
			XmlAttribute attr = node.Attributes["ShowIcon"];
			if(attr != null)
			{
				m_bShowIcon = attr.Value == "True";
			}
		}

		public override string ToString() { return(m_strText); }

		public bool ShowIcon
		{
			get { return(m_bShowIcon); }
		}

		public IEnumerator GetEnumerator()
		{
			return(new XmlTypeEnumerator(m_node));
		}

		//***************************************************
		private sealed class XmlTypeEnumerator : IEnumerator
		{
			XmlNode m_root;
			XmlNode m_current;
			XmlNode m_group;
			bool m_bGrouped = false;

			internal XmlTypeEnumerator(XmlNode node)
			{
				m_root = node;
				// The element name is matched case-insensitively, so "types" also selects the
				// grouped walk.
				if(m_root.Name.ToUpper() == "TYPES")
				{
					m_bGrouped = true;
					// The grouped walk starts inside the first group.
					m_root = m_root.FirstChild;
					m_group = m_root;
				}
			}

			public void Reset()
			{
				m_current = null;
			}

			public object Current
			{
				get { return(m_current); }
			}

			public bool MoveNext()
			{
				if(m_bGrouped)
				{
					if(m_current == null)
					{
						// On the first call, start at the first item of the current group.
						m_current = m_root.FirstChild;
					}
					else
					{
						m_current = m_current.NextSibling;
						if(m_current == null)
						{
							// continue with the next group
							m_group = m_group.NextSibling;
							// A following group with no children is passed over, and the walk
							// goes on with the next group after it.
							while(m_current == null && m_group != null)
							{
								m_current = m_group.FirstChild;
								if(m_current == null)
									m_group = m_group.NextSibling;
							}
						}
					}
				}
				else if(m_current == null)
				{
					m_current = m_root.FirstChild;
				}
				else
				{
					m_current = m_current.NextSibling;
				}
				// Current is null before the first MoveNext and after the last item.
				return(m_current != null);
			}
		}
	}
}
