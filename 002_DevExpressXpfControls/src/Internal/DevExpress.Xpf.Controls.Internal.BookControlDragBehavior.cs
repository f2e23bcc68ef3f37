/*
 * Declares a three-member enum giving a single book side as Opened, Closed or Undeterminate.
 */
namespace DevExpress.Xpf.Controls.Internal {
	public enum BookSingleSideState { Opened, Closed, Undeterminate }
}
