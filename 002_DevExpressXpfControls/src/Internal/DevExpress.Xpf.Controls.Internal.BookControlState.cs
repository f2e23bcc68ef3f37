/*
 * Declares a three-member enum naming a Current, Next or Prev view state.
 */
namespace DevExpress.Xpf.Controls.Internal {
	public enum BookViewState { Current, Next, Prev }
}
