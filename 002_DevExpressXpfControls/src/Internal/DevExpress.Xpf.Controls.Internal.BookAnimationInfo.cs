/*
 * Defines two enums, one listing book animation kinds and one listing page layout positions.
 */
namespace DevExpress.Xpf.Controls.Internal {
	public enum BookAnimationType { None, LeaveActiveArea, TurnPage, ReturnPage, TurnOnePageForward, TurnOnePageBackward, PartialTurnForward, PartialTurnBackward, PartialReturn }
	public enum BookPageLayout { PrevOdd, PrevEven, Odd, Even, NextOdd, NextEven	}
}
