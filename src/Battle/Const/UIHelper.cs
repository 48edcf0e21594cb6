using System.Collections.Generic;

// Small helpers of the battle modes: column numbers and weighted or plain random picks.
public static class UIHelper
{
    public static string Num(int _num)
    {
        return _num.ToString();
    }

    public static bool RandomExecute(float _probability)
    {
        return UnityEngine.Random.value < _probability;
    }

    public static T Random<T>(IList<T> _list)
    {
        if (_list == null || _list.Count == 0)
        {
            return default(T);
        }
        return _list[UnityEngine.Random.Range(0, _list.Count)];
    }

    // Index picked with a chance proportional to its weight.
    public static int WeightedRandom(List<int> _weights)
    {
        int total = 0;
        for (int i = 0; i < _weights.Count; i++)
        {
            total += _weights[i] > 0 ? _weights[i] : 0;
        }
        if (total <= 0)
        {
            return UnityEngine.Random.Range(0, _weights.Count);
        }
        int roll = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < _weights.Count; i++)
        {
            roll -= _weights[i] > 0 ? _weights[i] : 0;
            if (roll < 0)
            {
                return i;
            }
        }
        return _weights.Count - 1;
    }

    // The list shuffled from _start on (the items before _start keep their place).
    public static List<T> RandomSequence<T>(List<T> _list, int _start)
    {
        List<T> result = new List<T>(_list);
        for (int i = result.Count - 1; i > _start; i--)
        {
            int j = UnityEngine.Random.Range(_start, i + 1);
            T tmp = result[i];
            result[i] = result[j];
            result[j] = tmp;
        }
        return result;
    }
}
