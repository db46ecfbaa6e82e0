/*
 * Stand-in for the scanner DLL ScnApi32.dll (Bravitor.Barcode): SCAN_GetDecoderParams and
 * SCAN_SetDecoderParams keep each decoder's parameter block per scanner handle and give it back.
 * The block starts with its size information (bytes allocated, bytes used), then the decoder id,
 * the minimum and the maximum length; as many bytes are kept as the block says it has allocated.
 * A decoder never set reads its defaults: lengths 4 to 48. Handle 0 is not a scanner (error 1).
 */
#include <stdint.h>
#include <string.h>

typedef struct { uint32_t allocated, used; uint16_t decoder; int32_t minLength, maxLength; } Block;

#define BLOCKS 64
#define BLOCK_SIZE 512
static struct { int scanner; uint16_t decoder; uint32_t size; uint8_t data[BLOCK_SIZE]; } blocks[BLOCKS];

static int find(int scanner, uint16_t decoder)
{
    for (int i = 0; i < BLOCKS; i++)
        if (blocks[i].scanner == scanner && blocks[i].decoder == decoder)
            return i;
    return -1;
}

int SCAN_SetDecoderParams(int scanner, const uint16_t *decoder, const Block *params)
{
    if (!scanner)
        return 1;
    int i = find(scanner, *decoder);
    if (i < 0)
        i = find(0, 0);
    if (i < 0)
        return 1;
    blocks[i].scanner = scanner;
    blocks[i].decoder = *decoder;
    blocks[i].size = params->allocated < BLOCK_SIZE ? params->allocated : BLOCK_SIZE;
    memcpy(blocks[i].data, params, blocks[i].size);
    return 0;
}

int SCAN_GetDecoderParams(int scanner, const uint16_t *decoder, Block *params)
{
    if (!scanner)
        return 1;
    int i = find(scanner, *decoder);
    uint32_t allocated = params->allocated;
    if (i < 0) {
        params->used = sizeof(Block);
        params->decoder = *decoder;
        params->minLength = 4;
        params->maxLength = 48;
        return 0;
    }
    uint32_t size = allocated < blocks[i].size ? allocated : blocks[i].size;
    memcpy(params, blocks[i].data, size);
    params->allocated = allocated;
    params->used = size;
    return 0;
}
