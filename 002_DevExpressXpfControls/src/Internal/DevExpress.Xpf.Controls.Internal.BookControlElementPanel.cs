/*
 * Declares an enum naming five template element kinds: a grid, content and three shadows.
 */
namespace DevExpress.Xpf.Controls.Internal {
	public enum BookTemplateElementType { Grid, Content, BaseForeShadow, OverlayForeShadow, BackShadow }
}
