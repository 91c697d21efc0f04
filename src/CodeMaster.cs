namespace SpeedAccount
{
	/// <summary>
	/// One code-master row for an item: its Id and Name, plus one string per securities company.
	/// </summary>
	public class CodeMaster
	{
		/// <summary>
		/// 項目名称
		/// </summary>
		public string ItemName { get; set; }
		/// <summary>
		/// ID
		/// </summary>
		public int Id { get; set; }
		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// SBI証券
		/// </summary>
		public string SBI { get; set; }
		/// <summary>
		/// ジョインベスト証券
		/// </summary>
		public string Joinvest { get; set; }
		/// <summary>
		/// 楽天証券
		/// </summary>
		public string Rakuten { get; set; }
		/// <summary>
		/// マネーパートナーズ証券
		/// </summary>
		public string Moneypartners { get; set; }
		/// <summary>
		/// イー*トレード証券
		/// </summary>
		public string EMCOM { get; set; }
		/// <summary>
		/// DMM.com証券
		/// </summary>
		public string DMM { get; set; }
	}
}
