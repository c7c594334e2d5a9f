/// <summary>
/// The curve names of InstanceMove's "curves" property, looked up in AssetsTable.
/// </summary>
public enum TWallCurve { ss, sb }
