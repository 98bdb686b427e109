// Stand-in for the native NsSemSDK engine, which can't be had here. It checks words for real
// through Debian's Hunspell and exports only what GalroTia.Linguistics calls. An LDB folder holds
// one language per Hunspell pair NAME.aff + NAME.dic; NAME is the language's name.
#include <hunspell/hunspell.hxx>
#include <algorithm>
#include <dirent.h>
#include <map>
#include <memory>
#include <string>
#include <unistd.h>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

typedef std::map<std::string, std::unique_ptr<Hunspell>> Languages;

enum { WORD_SKIP, WORD_CORRECT, WORD_INCORRECT, WORD_BAD };

struct IDestructible
{
    virtual ~IDestructible() {}
};

struct Database : IDestructible
{
    std::shared_ptr<Languages> languages = std::make_shared<Languages>();
};

struct ICandidateList : IDestructible
{
    std::vector<std::pair<std::string, double>> items;

    virtual int Count() { return (int)items.size(); }
    virtual const char* Text(int i) { return items[i].first.c_str(); }
    virtual double Weight(int i) { return items[i].second; }
};

static std::vector<std::string> Letters(const std::string& s)
{
    std::vector<std::string> letters;
    for (char c : s)
    {
        if ((c & 0xC0) == 0x80 && !letters.empty()) letters.back() += c;
        else letters.push_back(std::string(1, c));
    }
    return letters;
}

// 1 - (edit distance) / (length of the longer word), counted in letters, not bytes.
static double Weight(const std::string& word, const std::string& candidate)
{
    std::vector<std::string> a = Letters(word), b = Letters(candidate);
    std::vector<size_t> d(b.size() + 1);
    for (size_t j = 0; j <= b.size(); j++) d[j] = j;
    for (size_t i = 1; i <= a.size(); i++)
    {
        size_t diagonal = d[0];
        d[0] = i;
        for (size_t j = 1; j <= b.size(); j++)
        {
            size_t above = d[j];
            d[j] = std::min({ d[j] + 1, d[j - 1] + 1, diagonal + (a[i - 1] != b[j - 1]) });
            diagonal = above;
        }
    }
    return 1.0 - (double)d[b.size()] / std::max(a.size(), b.size());
}

struct ISpellCheck : IDestructible
{
    std::shared_ptr<Languages> languages;
    std::string error;

    virtual ICandidateList* NewList() { return new ICandidateList(); }

    // Returns the result, or -1 with file, line and message set when the language is unknown.
    virtual int Check(const char* word, const char* language, int all, ICandidateList* list,
                      const char** file, int* line, const char** message)
    {
        std::string w = word;
        if (w.empty() || w.find_first_of(" \t\r\n\v\f") != std::string::npos) return WORD_BAD;
        std::vector<Hunspell*> use(1, languages->begin()->second.get());
        if (language)
        {
            Languages::iterator it = languages->find(language);
            if (it == languages->end())
            {
                error = "Language '" + std::string(language) + "' is not in the LDB";
                *file = __FILE__;
                *line = __LINE__;
                *message = error.c_str();
                return -1;
            }
            use[0] = it->second.get();
        }
        if (all)
        {
            use.clear();
            for (auto& l : *languages) use.push_back(l.second.get());
        }
        for (Hunspell* h : use)
        {
            if (h->spell(w)) return WORD_CORRECT;
        }
        for (Hunspell* h : use)
        {
            for (const std::string& s : h->suggest(w))
            {
                auto same = [&](const std::pair<std::string, double>& p) { return p.first == s; };
                if (std::none_of(list->items.begin(), list->items.end(), same)) list->items.push_back({ s, Weight(w, s) });
            }
        }
        std::stable_sort(list->items.begin(), list->items.end(),
                         [](const std::pair<std::string, double>& x, const std::pair<std::string, double>& y) { return x.second > y.second; });
        return WORD_INCORRECT;
    }
};

static std::string LicensePath;

EXPORT void dz(const char* path)
{
    LicensePath = path;
}

EXPORT IDestructible* dy(const char* path)
{
    Database* db = new Database();
    if (DIR* dir = opendir(path))
    {
        while (dirent* e = readdir(dir))
        {
            std::string name = e->d_name;
            if (name.size() <= 4 || name.compare(name.size() - 4, 4, ".aff") != 0) continue;
            name.resize(name.size() - 4);
            std::string base = std::string(path) + "/" + name;
            if (access((base + ".dic").c_str(), R_OK) == 0)
            {
                (*db->languages)[name].reset(new Hunspell((base + ".aff").c_str(), (base + ".dic").c_str()));
            }
        }
        closedir(dir);
    }
    if (db->languages->empty())
    {
        delete db;
        return nullptr;
    }
    return db;
}

EXPORT ISpellCheck* dx(IDestructible* db, int)
{
    ISpellCheck* checker = new ISpellCheck();
    checker->languages = static_cast<Database*>(db)->languages;
    return checker;
}

EXPORT void Release(IDestructible* p) __asm__("delete");

void Release(IDestructible* p)
{
    delete p;
}
