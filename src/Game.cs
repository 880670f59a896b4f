/*
 * Runs one game from finger input to game over. Each update advances the board and both effect
 * managers, then drains mana. Once the mana reaches zero the game is over: the score is stored in
 * Globals, the stats go to the game-over dialog, and from then on updates and finger presses go
 * only to that dialog until it asks to restart or quit. A finger press records the cell or button
 * under it. Moving onto a neighbouring cell starts a swap, and releasing fires a button only if
 * the finger went down on that same button.
 */
using System.Drawing;

namespace BallGame
{
    /// <summary>
    /// One game on the board: swaps by finger, the tip and quit buttons, the mana that drains as
    /// time goes, and the game-over dialog once it is gone.
    /// </summary>
    class Game
    {
        // Mana lost per unit of dt; a full bar lasts 100000 units when nothing is cleared.
        const float manaDrain = 0.01f;

        internal BoardHelper board;
        internal PlayerStats ps;
        TextEffectMan te;
        EffectMan em;
        GameOverDialog god;
        NumberDrawer nd;

        bool isOver;
        /// <summary>
        /// -1 means no gem is held. It is cleared once a swap starts, so one drag swaps only once.
        /// </summary>
        int downCell = -1;
        bool tipDown, quitDown;

        public bool wantsToQuit = false;

        public Game()
        {
            te = new TextEffectMan();
            em = new EffectMan();
            god = new GameOverDialog();
            nd = new NumberDrawer();
            reset();
        }

        public void reset()
        {
            // Each reset makes a new PlayerStats and BoardHelper, while te, em, god and nd are
            // kept from game to game.
            ps = new PlayerStats();
            board = new BoardHelper();
            board.setPlayerStats(ps, te, em);
            board.initBoard();
            god.reset();
            isOver = false;
        }

        public void update(float dt)
        {
            if (isOver)
            {
                god.update(dt);
                if (god.wantsToRestart)
                    reset();
                else if (god.wantsToQuit)
                    wantsToQuit = true;
                // While the game is over, the board, the effects and the mana stay frozen.
                return;
            }

            board.update(dt);
            em.update(dt);
            te.update(dt);

            // changeMana clamps at 0, so the check below sees exactly 0 when the drain overshoots.
            ps.changeMana(-dt * manaDrain);
            if (ps.mana <= 0)
            {
                isOver = true;
                // Stored once, in the frame the game ends.
                Globals.playerLastScore = ps.curScore;
                god.setStats(ps.curScore, ps.poppedBalls, ps.highestCombo);
            }
        }

        public void draw(Graphics g)
        {
            g.DrawImage(Textures.texBackground, 0, 0);
            board.draw(g);
            em.draw(g);
            te.draw(g);

            // The bar is cut in proportion to the mana. For example, a 400-pixel texture with 250
            // of 1000 mana draws 100 pixels. At 0 mana nothing is drawn.
            int manaWidth = (int)(Textures.texMana.Width * ps.mana / PlayerStats.fullMana);
            if (manaWidth > 0)
                g.DrawImage(Textures.texMana, new Rectangle(20 / Globals.divisor, 25 / Globals.divisor, manaWidth, Textures.texMana.Height), 0, 0, manaWidth, Textures.texMana.Height, GraphicsUnit.Pixel, Textures.Attr);
            nd.drawNumber7(ps.curScore, 290 / Globals.divisor, 20 / Globals.divisor, g, 30 / Globals.divisor, 40 / Globals.divisor);

            g.DrawImage(Textures.texTip, 20 / Globals.divisor, 570 / Globals.divisor);
            g.DrawImage(Textures.texBtnQuit, 260 / Globals.divisor, 570 / Globals.divisor);

            if (isOver)
                god.draw(g);
        }

        /// <summary>
        /// The board cell under a point, column + row * 8, or -1 off the board.
        /// </summary>
        private int cellAt(Point p)
        {
            // Integer division truncates toward zero, so x = -10 / 60 gives 0. That is why the
            // check below tests the raw p.X and p.Y, not x and y. For example, with divisor 1,
            // (130, 200) gives x 2, y (200 - 80) / 60 = 2, cell 18.
            int x = p.X / (60 / Globals.divisor);
            int y = (p.Y - 80 / Globals.divisor) / (60 / Globals.divisor);
            if (p.X < 0 || p.Y < 80 / Globals.divisor || x > 7 || y > 7)
                return -1;
            return x + y * 8;
        }

        private bool inTip(Point p)
        {
            // The tip button is 200 x 60 at (20, 570), scaled by divisor. The strict comparisons
            // leave its edges out.
            return p.X > 20 / Globals.divisor && p.X < 220 / Globals.divisor && p.Y > 570 / Globals.divisor && p.Y < 630 / Globals.divisor;
        }

        private bool inQuit(Point p)
        {
            return p.X > 260 / Globals.divisor && p.X < 460 / Globals.divisor && p.Y > 570 / Globals.divisor && p.Y < 630 / Globals.divisor;
        }

        /// <summary>
        /// Swaps the gem under the finger with the one the finger has reached, when that is its
        /// neighbour in the same row or column and the board is not busy.
        /// </summary>
        private void trySwap(Point p)
        {
            int cell = cellAt(p);
            if (downCell == -1 || cell == -1 || cell == downCell)
                return;

            // The row test is needed because cells 7 and 8 differ by 1 but lie on different rows.
            bool sameRow = cell / 8 == downCell / 8 && (cell - downCell == 1 || downCell - cell == 1);
            bool sameColumn = cell % 8 == downCell % 8 && (cell - downCell == 8 || downCell - cell == 8);
            // While the board is locked, downCell is kept, so the swap is tried again as the
            // finger keeps moving.
            if ((sameRow || sameColumn) && !board.isLocked)
            {
                board.startSwapAnimation(downCell, cell);
                downCell = -1;
            }
        }

        public void fingerDown(Point p)
        {
            if (isOver)
            {
                god.mouseDown(p.X, p.Y);
                return;
            }

            // A press off the board gives -1, so no swap can follow from it.
            downCell = cellAt(p);
            tipDown = inTip(p);
            quitDown = inQuit(p);
            if (tipDown || quitDown)
                SoundPlayer.play("ButtonDown.wav");
        }

        public void fingerMove(Point p)
        {
            if (!isOver)
                trySwap(p);
        }

        public void fingerUp(Point p)
        {
            if (isOver)
            {
                god.mouseUp(p.X, p.Y);
                return;
            }

            trySwap(p);
            // The release gets one last swap try, then the held gem is forgotten.
            downCell = -1;

            // A button fires only when the finger both went down and came up inside it.
            if (tipDown && inTip(p))
            {
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                int cell = board.checkForPossibleMove();
                // A tip is shown only when a move exists and the board is free.
                if (cell != -1 && !board.isLocked)
                    board.startTipAnimation(cell);
            }
            if (quitDown && inQuit(p))
            {
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                wantsToQuit = true;
            }
            tipDown = quitDown = false;
        }
    }
}
