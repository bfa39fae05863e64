// Small replacement for Entitas.Unity (Entitas's engine add-on): EntityLink, the component that
// ties a GameObject to the entity it shows, and the GameObject extensions Link, Unlink and
// GetEntityLink that src calls.
using UnityEngine;

namespace Entitas.Unity
{
    /// <summary>Holds (retains) its entity while linked, so the entity is not made again meanwhile.</summary>
    public class EntityLink : MonoBehaviour
    {
        IEntity _entity;

        public IEntity entity { get { return _entity; } }

        public void Link(IEntity entity)
        {
            if (_entity != null)
            {
                throw new EntitasException("EntityLink is already linked to " + _entity + "!", "Unlink it before linking it again.");
            }
            _entity = entity;
            _entity.Retain(this);
        }

        public void Unlink()
        {
            if (_entity == null)
            {
                throw new EntitasException("EntityLink is not linked to an entity!", "Link it before unlinking it.");
            }
            _entity.Release(this);
            _entity = null;
        }
    }

    public static class EntityLinkExtension
    {
        /// <summary>The EntityLink of the GameObject, or null when it has none.</summary>
        public static EntityLink GetEntityLink(this GameObject gameObject)
        {
            return gameObject.GetComponent<EntityLink>();
        }

        public static EntityLink Link(this GameObject gameObject, IEntity entity)
        {
            var link = gameObject.GetEntityLink();
            if (link == null)
            {
                link = gameObject.AddComponent<EntityLink>();
            }
            link.Link(entity);
            return link;
        }

        public static void Unlink(this GameObject gameObject)
        {
            gameObject.GetEntityLink().Unlink();
        }
    }
}
