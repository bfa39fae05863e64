// Small replacement for the Entitas ECS runtime (Entitas): matchers, which say by component index
// which entities a group holds (all of these, any of those, none of the rest).
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IMatcher<TEntity> where TEntity : Entity
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : Entity
    {
        IMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : Entity
    {
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public sealed class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : Entity
    {
        static readonly int[] None = new int[0];

        int[] _allOfIndices = None;
        int[] _anyOfIndices = None;
        int[] _noneOfIndices = None;
        int[] _indices;

        /// <summary>Names by component index, for the text of the matcher.</summary>
        public string[] componentNames { get; set; }

        Matcher()
        {
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { _allOfIndices = Distinct(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { _allOfIndices = IndicesOf(matchers), componentNames = NamesOf(matchers) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { _anyOfIndices = Distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            return new Matcher<TEntity> { _anyOfIndices = IndicesOf(matchers), componentNames = NamesOf(matchers) };
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers)
        {
            _anyOfIndices = IndicesOf(matchers);
            _indices = null;
            componentNames = componentNames ?? NamesOf(matchers);
            return this;
        }

        public IMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers)
        {
            _noneOfIndices = IndicesOf(matchers);
            _indices = null;
            componentNames = componentNames ?? NamesOf(matchers);
            return this;
        }

        /// <summary>Every index the matcher looks at: a change at any of them may move an entity in or out.</summary>
        public int[] indices
        {
            get
            {
                if (_indices == null)
                {
                    _indices = Distinct(_allOfIndices.Concat(_anyOfIndices).Concat(_noneOfIndices));
                }
                return _indices;
            }
        }

        public bool Matches(TEntity entity)
        {
            foreach (var index in _allOfIndices)
            {
                if (!entity.HasComponent(index))
                {
                    return false;
                }
            }
            if (_anyOfIndices.Length > 0 && !_anyOfIndices.Any(entity.HasComponent))
            {
                return false;
            }
            return !_noneOfIndices.Any(entity.HasComponent);
        }

        static int[] Distinct(IEnumerable<int> indices)
        {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// Sub-matchers are merged here whatever the number of indices each holds; Entitas throws a
        /// MatcherException when a matcher passed to AllOf, AnyOf or NoneOf has other than exactly
        /// one index, and this stub has no such check.
        /// </summary>
        static int[] IndicesOf(IMatcher<TEntity>[] matchers)
        {
            return Distinct(matchers.SelectMany(m => m.indices));
        }

        static string[] NamesOf(IMatcher<TEntity>[] matchers)
        {
            return matchers.OfType<Matcher<TEntity>>().Select(m => m.componentNames).FirstOrDefault(n => n != null);
        }

        // Equal matchers share one group in a context.
        public override bool Equals(object obj)
        {
            var other = obj as Matcher<TEntity>;
            return other != null
                && _allOfIndices.SequenceEqual(other._allOfIndices)
                && _anyOfIndices.SequenceEqual(other._anyOfIndices)
                && _noneOfIndices.SequenceEqual(other._noneOfIndices);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var part in new[] { _allOfIndices, _anyOfIndices, _noneOfIndices })
            {
                hash = hash * 31 + part.Length;
                foreach (var index in part)
                {
                    hash = hash * 31 + index;
                }
            }
            return hash;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (_allOfIndices.Length > 0)
            {
                parts.Add("AllOf(" + Names(_allOfIndices) + ")");
            }
            if (_anyOfIndices.Length > 0)
            {
                parts.Add("AnyOf(" + Names(_anyOfIndices) + ")");
            }
            if (_noneOfIndices.Length > 0)
            {
                parts.Add("NoneOf(" + Names(_noneOfIndices) + ")");
            }
            return string.Join(".", parts);
        }

        string Names(int[] indices)
        {
            return string.Join(", ", indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
        }
    }
}
