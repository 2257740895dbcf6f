/*
 * Draws a filled rectangle with its text centred in white and tracks the mouse over it. Update,
 * called each frame before draw, picks the fill colour from whether the cursor is inside the
 * rectangle and sets clicked.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Asteroids
{
    public class Button
    {
        Rectangle rect;
        Color main, Hover, selected;
        string text;
        public bool clicked;

        public int id, Key;
        public Button(int Key, Rectangle rect, Color main, Color Hover, int id, string text)
        {
            this.Key = Key;
            this.rect = rect;
            this.main = main;
            this.Hover = Hover;
            this.id = id;
            this.text = text;
        }
        public void draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(vars.ThePixel, rect, selected); _spriteBatch.DrawString(vars.Font, text, new Vector2(rect.Center.ToVector2().X - vars.Font.MeasureString(text).X / 2, rect.Center.ToVector2().Y - vars.Font.MeasureString(text).Y / 2), Color.White);
        }
        public void Update()
        {
            // clicked is cleared on each call and set again on every frame the left button is held
            // over the rectangle, so one long press reports a click on many frames in a row.
            clicked = false;
            if (rect.Contains(Mouse.GetState().Position))
            {
                selected = Hover;
                if (Mouse.GetState().LeftButton == ButtonState.Pressed) clicked = true;
            }
            else selected = main;
        }
    }
}
