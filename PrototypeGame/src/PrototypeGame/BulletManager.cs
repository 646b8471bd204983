/*
 * Runs the game's bullets as a drawable component. Bullet definitions are loaded as content and
 * looked up by name, cloned into nodes taken from a shared static pool, and fanned around an aim
 * angle. Each Update fires a shot from (0,0) toward the cursor while the middle mouse button is
 * held, then checks each active node for leaving the screen, moves it along its rotation and tests
 * it against active enemies. Draw renders each active node centred on its position. The pool,
 * definition list and queued-shot list are static, so CreateShot and GetBulletDefinition work
 * without an instance but need the constructor to have built them first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using UnitLibrary;

namespace PrototypeGame
{
    public class BulletManager : DrawableGameComponent
    {
        /// <summary>
        /// Public and static so other components, such as CollisionManager, can read it; the
        /// constructor replaces it with an empty list.
        /// </summary>
        public static LinkedList<Bullet> bulletList;
        Random rnd;
        /// <summary>
        /// Shared scratch reference reused by LoadContent, Draw and DeleteOffScreen; it holds
        /// whichever bullet was touched last and carries nothing between calls.
        /// </summary>
        static Bullet tempB;
        static Pool<Bullet>.Node tempBN;
        /// <summary>
        /// Templates searched by name in GetBulletDefinition; CreateShot puts clones in flight, not
        /// these entries.
        /// </summary>
        public static LinkedList<Bullet> bulletDefList;
        public static Pool<Bullet> bulletPool;
        static LinkedList<Texture2D> texDefList;
        private SpriteBatch sb;
        MouseState mousePreviousState;
        MouseState mouseCurrentState;
        /// <summary>
        /// Holds the nodes of one shot from creation until they are handed back to the pool:
        /// CreateShot fills it, SetDirection reads it, and it is empty again when CreateShot
        /// returns.
        /// </summary>
        static LinkedList<Pool<Bullet>.Node> tempShotList;


        public BulletManager(Game game)
            : base(game)
        {
            // Every static list and the pool are rebuilt here, so constructing a second
            // BulletManager discards whatever the first held.
            bulletList = new LinkedList<Bullet>();
            tempShotList = new LinkedList<Pool<Bullet>.Node>();
            // game.GraphicsDevice must already exist when the component is constructed.
            sb = new SpriteBatch(game.GraphicsDevice);
            
            rnd = new Random();
            tempB = new Bullet();
            bulletDefList = new LinkedList<Bullet>();
            texDefList = new LinkedList<Texture2D>();
            // Capacity passed to the pool is 5000; a fan of N bullets takes N nodes from it per
            // frame while the middle button is held.
            bulletPool = new Pool<Bullet>(5000);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            string dir = "Bullets\\";

            Bullet bullet = new Bullet();
            bullet = Game.Content.Load<Bullet>("bull");

            // The definition's texture is loaded from the same folder using the asset name the
            // definition carries, before it joins the list.
            tempB = Game.Content.Load<Bullet>(dir + "bullet1");
            tempB.Texture = Game.Content.Load<Texture2D>(dir + tempB.TextureAsset);
            bulletDefList.AddLast(tempB);
            
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            mouseCurrentState = Mouse.GetState();
            // The screen check runs before Move, so a bullet pushed off screen by this frame's
            // move is only caught on the next Update.
            foreach (Pool<Bullet>.Node bullet in bulletPool.ActiveNodes)
            {
                DeleteOffScreen(bullet);
                Move(bullet);
                Collide(bullet);

            }

            mousePreviousState = mouseCurrentState;

            Bullet bulletDef = new Bullet();
            string bulletName = "tenshot";
            bulletDef = GetBulletDefinition("tenshot");

            // Fires on every frame the button is down, not only on the press; holding it for 10
            // frames with a definition whose NumBullets is 10 takes 100 pool nodes.
            if(mouseCurrentState.MiddleButton == ButtonState.Pressed)
                CreateShot(new Vector2(0,0),new Vector2(mouseCurrentState.X,mouseCurrentState.Y),GetBulletDefinition(bulletName.ToString()));


            base.Update(gameTime);
        }

        private void Collide(Pool<Bullet>.Node bulletNode)
        {
            // Stops at the first overlapping enemy, so one bullet damages at most one enemy per
            // call.
            foreach (Pool<Enemy>.Node enemy in EnemyManager.EnemyPool.ActiveNodes)
            {
                 if (Utility.CollideTwo(bulletNode.Item.Center, bulletNode.Item.FurthestPoint, bulletNode.Item.BoundingType, enemy.Item.Center, enemy.Item.FurthestPoint, enemy.Item.BoundingType))
                {
                    enemy.Item.HealthCurrent -= bulletNode.Item.AttackDamageCurrent;

                     // Strictly below zero, so an enemy left at exactly 0 health stays active. For
                     // example, 10 health hit for 10 stays, while a hit for 11 leaves -1 and
                     // returns it.
                     if (enemy.Item.HealthCurrent < 0)
                        EnemyManager.EnemyPool.Return(enemy);

                    // The bullet is handed back whether or not the enemy died.
                    bulletPool.Return(bulletNode);
                    break;

                }
            }
        }
        /// <summary>
        /// The source rectangle is the whole texture, wherever the bullet is on screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            sb.Begin();
            foreach (Pool<Bullet>.Node bullet in bulletPool.ActiveNodes)
            {
                tempB = bullet.Item;
                // The origin is the texture centre, so Position marks the sprite's centre and
                // Rotation turns it about that point; integer division puts the origin of a
                // 9-pixel-wide texture at 4.
                sb.Draw(tempB.Texture, tempB.Position,new Rectangle(0,0,tempB.Texture.Width,tempB.Texture.Height) ,  Color.Wheat, tempB.Rotation, new Vector2(tempB.Texture.Width / 2, tempB.Texture.Height / 2), tempB.Scale, SpriteEffects.None, 0f);
            }

            sb.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// The loop runs NumBullets times, so a value of 10 yields 10 bullets. Every bullet
        /// starts at startLocation; the caller in Update passes (0,0), not the player.
        /// </summary>
        public static void CreateShot(Vector2 startLocation, Vector2 endLocation, Bullet bulletType)
        {
            for ( int i=0; i < bulletType.NumBullets; i++)
            {
                // Each node's Item is set to the definition's Clone result rather than to the
                // definition itself, then placed at startLocation.
                Pool<Bullet>.Node bulletNode = bulletPool.Get();
                bulletNode.Item = (Bullet)(bulletType.Clone());
                bulletNode.Item.Position = startLocation;
                tempShotList.AddLast(bulletNode);
            }

            // SetDirection walks tempShotList, so it must run after the loop above has queued
            // every node; the aim is computed once from start to end and shared by the whole fan.
            SetDirection(Utility.calculateDirection(startLocation, endLocation), bulletType);

            // Drains the queue front to back, passing each positioned and rotated node to the
            // pool's SetItemValue.
            while (tempShotList.Count != 0)
            {
                Pool<Bullet>.Node bulletNode = tempShotList.First.Value;
                tempShotList.RemoveFirst();
                bulletPool.SetItemValue(bulletNode);
            }

            tempShotList.Clear();
        }
        /// <summary>
        /// Fans the queued bullets around attackDirection in steps of fdirectionDiff. With an even
        /// count (parity), bullets sit at ±d/2, ±3d/2 … around the aim. For example, d = 0.2 and 4
        /// bullets give +0.1, +0.3, -0.1 and -0.3. With an odd count, the first bullet flies at the
        /// aim, then half get +d, +2d … and the rest -d, -2d …
        /// </summary>
        private static void SetDirection(float attackDirection, Bullet bullet)
        {
            int bulletNum = bullet.NumBullets;
            float bulletDirectionDiff = bullet.fdirectionDiff;
            float directionIncrement = bulletDirectionDiff;
            bool gtzero = true;
            bool parity = true;
            bool firstbullet = true;
            // This call's own scratch bullet, so no bullet in flight or definition is written.
            Bullet tempB = new Bullet();

            // Bullets per side of the aim: 4 gives 2 and 2, and 5 gives 2 and 2, because integer
            // division leaves out the centre bullet.
            int oneSideBullet = bulletNum / 2;
            int bulletcnt = 0;

            if (bulletNum % 2 > 0)
                parity = false;
            foreach (Pool<Bullet>.Node bulletNode in tempShotList)
            {
                // tempB is scratch space, so its Rotation is overwritten on every pass.
                tempB.Rotation = bulletNode.Item.Rotation;
                if (parity == true)
                {
                    if (gtzero == true)
                    {
                        if (firstbullet == true)
                        {
                            directionIncrement = bulletDirectionDiff / 2;
                            tempB.Rotation = attackDirection + directionIncrement;
                            directionIncrement += bulletDirectionDiff;
                            bulletcnt++;
                            firstbullet = false;
                        }
                        else
                        {
                            tempB.Rotation = attackDirection + directionIncrement;
                            directionIncrement += bulletDirectionDiff;
                            bulletcnt++;

                        }
                        // Once the positive side is full, the state switches to the negative side
                        // and resets firstbullet so that side also starts at a half step.
                        if (bulletcnt == oneSideBullet)
                        {
                            gtzero = false;
                            firstbullet = true;
                            directionIncrement = bulletDirectionDiff;
                        }
                    }
                    else
                    {
                        if (firstbullet == true)
                        {
                            directionIncrement = -bulletDirectionDiff / 2;
                            tempB.Rotation = attackDirection + directionIncrement;
                            directionIncrement -= bulletDirectionDiff;
                            firstbullet = false;
                        }
                        else
                        {
                            tempB.Rotation = attackDirection + directionIncrement;
                            directionIncrement -= bulletDirectionDiff;
                        }

                    }
                }
                else
                {
                    // The centre bullet is not counted in bulletcnt, so the positive side still
                    // gets oneSideBullet bullets after it. With 3 bullets and d = 0.2 the angles
                    // are aim, aim+0.2 and aim-0.2.
                    if (firstbullet == true)
                    {
                        tempB.Rotation = attackDirection;
                        firstbullet = false;
                    }
                    else if (gtzero == true)
                    {
                        tempB.Rotation = attackDirection + directionIncrement;
                        directionIncrement += bulletDirectionDiff;
                        bulletcnt++;

                        if (bulletcnt == oneSideBullet)
                        {
                            gtzero = false;
                            directionIncrement = -bulletDirectionDiff;
                        }

                    }
                    else
                    {
                        tempB.Rotation = attackDirection + directionIncrement;
                        directionIncrement -= bulletDirectionDiff;
                    }
                }

                // The computed angle reaches the queued bullet only here.
                bulletNode.Item.Rotation = tempB.Rotation;
            }
        }
        private void Move(Pool<Bullet>.Node bulletNode)
        {
             // Position moves against the cosine and sine of Rotation: at Rotation 0 and speed 5,
             // X drops by 5 and Y is unchanged.
             bulletNode.Item.PositionX -= (float)(bulletNode.Item.MoveSpeedCurrent * Math.Cos(bulletNode.Item.Rotation));
             bulletNode.Item.PositionY -= (float)(bulletNode.Item.MoveSpeedCurrent * Math.Sin(bulletNode.Item.Rotation));
             // Travel is summed as a truncated int, so a speed of 2.7 adds 2 per frame.
             bulletNode.Item.TotalMoveDistance += (int)(bulletNode.Item.MoveSpeedCurrent);
            bulletPool.SetItemValue(bulletNode);

            // The comparison is strict: with a maximum of 100 and speed 5, the bullet survives the
            // frame that reaches 100 and is returned on the one that reaches 105.
            if (bulletNode.Item.MaximumMoveDistance < bulletNode.Item.TotalMoveDistance)
                bulletPool.Return(bulletNode);
        }

        private void DeleteOffScreen(Pool<Bullet>.Node bulletNode)
        {
            tempB = bulletNode.Item;
            // Bounds come from the display mode, not the window; a bullet exactly on 0 or on the
            // width or height counts as on screen.
            if ((tempB.PositionX < 0 || tempB.PositionY < 0) ||
                (tempB.PositionX > Game.GraphicsDevice.DisplayMode.Width || tempB.PositionY > Game.GraphicsDevice.DisplayMode.Height))
            {
                bulletPool.Return(bulletNode);
            }
        }

        public static Bullet GetBulletDefinition(string bulletName)
        {
            // Linear search by Name in which the first match wins. Update calls this every frame,
            // so a name with no definition throws out of Update on the first frame.
            foreach (Bullet bullet in bulletDefList)
            {
                if (bulletName == bullet.Name)
                {
                    return bullet;
                }
            }

            throw new Exception("Bullet definition not found");
        }
    }
}
