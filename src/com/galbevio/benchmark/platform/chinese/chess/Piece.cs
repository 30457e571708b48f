/*
 * Declares what a chess piece provides: its side and board position, integer scores for position,
 * existence and mobility, and move generation and legality checks against a State.
 */
namespace com.galbevio.benchmark.platform.chinese.chess
{

	using System.Collections.Generic;

	public interface  Piece
	{
		int getNumber();

		string ToString();


		int getSide();

		int evaluateStatic(int x, int y);

		int evaluateExistence();

		int evaluateMobility(State state, int fromX, int fromY);

		IList<Move> generateAllMove(State state, int fromX, int fromY);

		object clone();

		bool isLegalMove(State state, int fromX, int fromY, int toX, int toY);

		int getX();

		int getY();

		int getK();

		void setPosition(int x, int y);
	}

}
