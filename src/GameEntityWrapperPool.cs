using System.Collections.Generic;

/// <summary>
/// Hands out one grid element per game entity, so the world grid can bin entities by position.
/// The same wrapper comes back for an entity until it is destroyed; destroyed wrappers are reused.
/// </summary>
public class GameEntityWrapperPool
{
    readonly Stack<GameEntityWrapper> available;
    readonly Dictionary<GameEntity, GameEntityWrapper> wrappers;

    public GameEntityWrapperPool(int capacity)
    {
        available = new Stack<GameEntityWrapper>(capacity);
        wrappers = new Dictionary<GameEntity, GameEntityWrapper>(capacity);

        for (int i = 0; i < capacity; i++)
        {
            available.Push(new GameEntityWrapper(this));
        }
    }

    public GameEntityWrapper GetWrapper(GameEntity entity)
    {
        GameEntityWrapper wrapper;
        if (!wrappers.TryGetValue(entity, out wrapper))
        {
            wrapper = available.Count > 0 ? available.Pop() : new GameEntityWrapper(this);
            wrapper.entity = entity;
            wrappers.Add(entity, wrapper);
        }

        return wrapper;
    }

    internal void Return(GameEntityWrapper wrapper)
    {
        if (wrapper.entity != null && wrappers.Remove(wrapper.entity))
        {
            wrapper.entity = null;
            wrapper.cell = null;
            available.Push(wrapper);
        }
    }
}

/// <summary>
/// A game entity as a world grid element: it sits at the entity's position, and its cell turning
/// active or inactive asks for the entity to be activated or deactivated.
/// </summary>
public class GameEntityWrapper : IWorldGridCellElement
{
    readonly GameEntityWrapperPool pool;

    internal GameEntity entity;

    internal GameEntityWrapper(GameEntityWrapperPool pool)
    {
        this.pool = pool;
    }

    public WorldGridCell cell { get; set; }

    public UnityEngine.Vector3 GetPosition()
    {
        return entity.position.value;
    }

    public void OnGridCellBecameActive()
    {
        entity.isToBeDeactivated = false;
        if (!entity.isActive)
        {
            entity.isToBeActivated = true;
        }
    }

    public void OnGridCellBecameInactive()
    {
        entity.isToBeActivated = false;
        if (entity.isActive)
        {
            entity.isToBeDeactivated = true;
        }
    }

    public void OnGridCellReset()
    {
    }

    /// <summary>
    /// Gives the wrapper back to its pool; take it out of its cell first.
    /// </summary>
    public void Destroy()
    {
        pool.Return(this);
    }
}
