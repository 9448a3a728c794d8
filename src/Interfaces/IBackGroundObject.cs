/*
 * Background objects expose a distance factor that can be read or set.
 */
namespace Dragon.Interfaces
{
    public interface IBackGroundObject{
        double DistanceFactor{set;get;}
        
    }
}
