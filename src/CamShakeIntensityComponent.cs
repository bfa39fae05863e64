/*
 * Combat-context component carrying an integer shake intensity level.
 */
using Entitas;

[Combat]
public class CamShakeIntensityComponent : IComponent {
    public int level;
}
