# Makes the puzzle files Resources/ENWords and Resources/TRWords from the wamerican and hunspell-tr word lists.
import os
import re
from collections import defaultdict
from itertools import combinations

HERE = os.path.dirname(os.path.abspath(__file__))


def english_words():
    with open('/usr/share/dict/american-english', encoding='utf-8') as f:
        return {w.upper() for w in (line.strip() for line in f) if re.fullmatch('[a-z]+', w)}


def turkish_words():
    with open('/usr/share/hunspell/tr_TR.dic', encoding='utf-8') as f:
        next(f)  # the first line is the word count
        stems = (line.strip().split('/')[0] for line in f)
        return {w.replace('i', 'İ').upper() for w in stems if re.fullmatch('[abcçdefgğhıijklmnoöprsştuüvyz]+', w)}


def make_language(folder, words, count, tutorial_index, tutorial_word):
    words = {w for w in words if 2 <= len(w) <= 6}
    index = defaultdict(list)  # sorted letters -> words with exactly those letters
    for w in words:
        index[''.join(sorted(w))].append(w)

    def puzzle(seed):
        keys = {''.join(c) for r in range(2, 7) for c in combinations(sorted(seed), r)}
        found = {w for k in keys for w in index.get(k, ())}
        return [seed] + sorted(found - {seed}, key=lambda w: (-len(w), w))

    puzzles = {w: puzzle(w) for w in sorted(words) if len(w) == 6}
    cands = [w for w in puzzles if 10 <= len(puzzles[w]) <= 40]
    picks = [cands[i * len(cands) // count] for i in range(count)]

    # The tutorial loads a fixed puzzle, which must contain the tutorial word.
    tutorial_seed = next(w for w in cands if tutorial_word in puzzles[w])
    if tutorial_seed in picks:
        j = picks.index(tutorial_seed)
        picks[j] = picks[tutorial_index]
    picks[tutorial_index] = tutorial_seed

    out = os.path.join(HERE, 'Resources', folder)
    os.makedirs(out, exist_ok=True)
    for i, seed in enumerate(picks):
        with open(os.path.join(out, f'word{i}.txt'), 'w', encoding='utf-8', newline='\n') as f:
            f.write('\n'.join(puzzles[seed]) + '\n')
    print(f'{folder}: {count} puzzles')


if __name__ == '__main__':
    make_language('ENWords', english_words(), 2703, 33, 'DUST')
    make_language('TRWords', turkish_words(), 2202, 1024, 'KALE')
