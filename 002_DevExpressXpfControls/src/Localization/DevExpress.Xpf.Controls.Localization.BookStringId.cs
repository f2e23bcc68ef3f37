/*
 * Declares string identifiers for previous-page and next-page menu commands, each paired with a
 * description entry.
 */
namespace DevExpress.Xpf.Controls.Localization {
	public enum BookStringId {
		MenuCmd_PreviousPage, MenuCmd_PreviousPageDescription,
		MenuCmd_NextPage, MenuCmd_NextPageDescription
	}
}
