/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MyFirstLibrary
{
    public delegate void AfterStopDelegate();
}
