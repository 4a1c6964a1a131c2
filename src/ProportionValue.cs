/*
 * Pairs values with probabilities and picks one at random, using a single draw from a shared
 * Random.
 */
using System;
using System.Collections.Generic;


    public class ProportionValue<T>
    {
        public double Proportion { get; set; }
        public T Value { get; set; }
    }

    public static class ProportionValue
    {
        static Random random = new Random();

        public static ProportionValue<T> Create<T>(double proportion, T value)
        {
            return new ProportionValue<T>
            {
                Proportion = proportion,
                Value = value
            };
        }

        public static T ChooseByRandom<T>(this IEnumerable<ProportionValue<T>> collection)
        {
            var rnd = random.NextDouble();

            foreach (var item in collection)
            {
                // Each item claims a slice of [0, 1). With proportions 0.2, 0.5 and 0.3 and a draw
                // of 0.6, the first item is skipped and 0.4 remains; that is below 0.5, so the
                // second item is chosen.
                if (rnd < item.Proportion)
                    return item.Value;

                rnd -= item.Proportion;
            }

            // Reached only when the draw is larger than the sum of all proportions.
            throw new InvalidOperationException(
                "The proportions in the collection do not add up to 1."
            );
        }

    }
