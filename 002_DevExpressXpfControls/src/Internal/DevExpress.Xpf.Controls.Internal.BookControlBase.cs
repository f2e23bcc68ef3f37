/*
 * Declares a two-member enum, Odd and Even, for naming a book side.
 */
namespace DevExpress.Xpf.Controls.Internal {
	public enum BookSide { Odd, Even }
}
