/*
 * Declares create, read, update and delete operations for one DPersistentKey each, plus List,
 * which takes no key and returns a result list.
 */
namespace TeltaNia.Crypto.Contract.Interface
{
    using TeltaNia.Crypto.Contract.Data;

    public interface IKeyRepository
    {
       DResult Create(DPersistentKey _PersistentKey);
       DResult Delete(DPersistentKey _PersistentKey);
       DReadResultList List();
       DReadResult Read(DPersistentKey _PersistentKey);
       DResult Update(DPersistentKey _PersistentKey);
    }
}
