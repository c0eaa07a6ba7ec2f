// Stand-in for the app-store billing behind the StoreManager. It answers unpaid: a product is paid
// only when a test's own call marks it so, and nothing outside the tests can.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("FoodMaker.Tests")]

namespace Norvelix.Monetization {
	public class AppStoreBilling {
		private		HashSet<string>		m_paid = new HashSet<string>();

		internal void MarkPaid(string productId)
		{
			m_paid.Add(productId);
		}

		public bool IsPaid(string productId)
		{
			return m_paid.Contains(productId);
		}
	}
}
