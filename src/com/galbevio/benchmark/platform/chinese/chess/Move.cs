namespace com.galbevio.benchmark.platform.chinese.chess
{
	/// <summary>
	/// A move from one square to another, with the piece it captures (null if none) so that
	/// State.undoMove can put it back.
	/// </summary>
	public class Move
	{
		private int fromX;
		private int fromY;
		private int toX;
		private int toY;
		private Piece captured;

		public Move (int fromX, int fromY, int toX, int toY, Piece captured)
		{
			this.fromX = fromX;
			this.fromY = fromY;
			this.toX = toX;
			this.toY = toY;
			this.captured = captured;
		}

		public int getFromX ()
		{
			return fromX;
		}

		public int getFromY ()
		{
			return fromY;
		}

		public int getToX ()
		{
			return toX;
		}

		public int getToY ()
		{
			return toY;
		}

		public Piece getCaptured ()
		{
			return captured;
		}
	}
}
