/*
 * CryptoHelper: the recorder library's own native helper (006 CommunicationsFlow imports it).
 * Only HashPassword is here: no program reaches the stored-password or signing functions.
 */
#include <string.h>
#include <openssl/sha.h>

/* The 20-byte hash of a password is SHA-1 of the message's bytes. */
void HashPassword(const char *message, unsigned char *hash)
{
    SHA1((const unsigned char *)message, strlen(message), hash);
}
