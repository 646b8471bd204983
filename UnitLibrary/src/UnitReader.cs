/*
 * Holds the content readers for Unit, Attack and Movable. UnitReader fills a Unit's attack through
 * an explicit AttackReader and its health through the reader the content pipeline picks for
 * Health.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class UnitReader : ContentTypeReader<Unit>
    {
        protected override Unit Read(ContentReader input, Unit existingInstance)
        {
            Unit unit = new Unit();

            
            unit.attack = input.ReadObject<Attack>(new AttackReader());
            unit.health = input.ReadObject<Health>();

            return unit;

        }
    }

    public class AttackReader : ContentTypeReader<Attack>
    {
        protected override Attack Read(ContentReader input, Attack existingInstance)
        {
            // Object-initializer assignments run top to bottom, so the six ints are read in
            // exactly this order; AttackRangeMin is not read.
            return new Attack()
            {
                AttackDamageCurrent = input.ReadInt32(),
                AttackDamageMax = input.ReadInt32(),
                AttackDamageMin = input.ReadInt32(),
                AttackDamageAvg = input.ReadInt32(),
                AttackRangeCurrent = input.ReadInt32(),
                AttackRangeMax = input.ReadInt32(),
            };

        }
    }

    public class MovableReader : ContentTypeReader<Movable>
    {
        protected override Movable Read(ContentReader input, Movable existingInstance)
        {
            Movable mov = new Movable();

            return mov;

        }
    }

}
