using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace App.Storage
{
    /// <summary>
    /// 메모리 매핑 파일에 저장된 태그 데이터 관리 클래스
    /// </summary>
    internal class TagTable
    {
        #region ▶ 구조체

        #region # 태그 값 구조체
        /// <summary>
        /// 태그 값 구조체
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct TagValue
        {
            /// <summary>
            /// 8 바이트 요소
            /// </summary>
            [FieldOffset(0)]
            public TagValueElement Element;

            /// <summary>
            /// 1바이트
            /// </summary>
            [FieldOffset(0)]
            public byte ByteValue;

            /// <summary>
            /// 2 바이트
            /// </summary>
            [FieldOffset(0)]
            public short ShortValue;

            /// <summary>
            /// 2 바이트
            /// </summary>
            [FieldOffset(0)]
            public ushort UShortValue;

            /// <summary>
            /// 4 바이트
            /// </summary>
            [FieldOffset(0)]
            public int IntValue;

            /// <summary>
            /// 4 바이트
            /// </summary>
            [FieldOffset(0)]
            public uint UIntValue;

            /// <summary>
            /// 8 바이트
            /// </summary>
            [FieldOffset(0)]
            public long LongValue;

            /// <summary>
            /// 8 바이트
            /// </summary>
            [FieldOffset(0)]
            public ulong ULongValue;

            /// <summary>
            /// 4 바이트
            /// </summary>
            [FieldOffset(0)]
            public float FloatValue;

            /// <summary>
            /// 8 바이트
            /// </summary>
            [FieldOffset(0)]
            public double DoubleValue;

            #region # 태그 값 요소 구조체
            /// <summary>
            /// 태그 값 요소 구조체
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct TagValueElement
            {
                /// <summary>
                /// 채움 값
                /// </summary>
                public short Padding;
            }
            #endregion
        }
        #endregion

        #region # 테이블 헤더 구조체
        /// <summary>
        /// 테이블 헤더 구조체
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private struct TableHeader
        {
            /// <summary>
            /// 레코드 개수
            /// </summary>
            public int RecordCount;

            /// <summary>
            /// 버전
            /// </summary>
            public int Version;

            /// <summary>
            /// 용량
            /// </summary>
            public int Capacity;
        }
        #endregion

        #region # 태그 레코드 구조체
        /// <summary>
        /// 태그 레코드 구조체
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private struct TagRecord
        {
            /// <summary>
            /// 태그 식별자
            /// </summary>
            public int TagId;

            /// <summary>
            /// 배열 길이
            /// </summary>
            public int Length;

            /// <summary>
            /// 플래그
            /// </summary>
            public int Flags;

            /// <summary>
            /// 품질
            /// </summary>
            public int Quality;

            /// <summary>
            /// 우선순위
            /// </summary>
            public int Priority;

            /// <summary>
            /// 데이터 타입
            /// </summary>
            public int DataType;

            /// <summary>
            /// 예약
            /// </summary>
            public int Reserved;

            /// <summary>
            /// 디바이스 Address 번지 주소
            /// </summary>
            public int Address;

            /// <summary>
            /// 오프셋
            /// </summary>
            public int Offset;

            /// <summary>
            /// 크기
            /// </summary>
            public int Size;

            /// <summary>
            /// 메모리 출력 값
            /// </summary>
            public TagValue Value;

            /// <summary>
            /// 체크섬
            /// </summary>
            public int Checksum;

            /// <summary>
            /// 디바이스 데이터
            /// </summary>
            public TagDevice Device;

            #region # 디바이스 구조체
            /// <summary>
            /// 디바이스 구조체
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct TagDevice
            {
                /// <summary>
                /// 1바이트
                /// </summary>
                public byte Reserved;
            }
            #endregion
        }
        #endregion

        #endregion

        #region ▶ 상수
        /// <summary>
        /// 테이블 헤더 구조체 메모리 크기
        /// Marshal.SizeOf 통해서 구함
        /// </summary>
        private readonly int headerSize;

        /// <summary>
        /// 태그 레코드 구조체 메모리 크기
        /// Marshal.SizeOf 통해서 구함
        /// </summary>
        private readonly int recordSize;
        #endregion

        #region ▶ 필드

        /// <summary>
        /// 메모리 매핑 된 파일 이름
        /// </summary>
        private string fileName;

        /// <summary>
        /// 바이트 데이터가 매핑된 메모리 파일 Object
        /// </summary>
        private MemoryMappedFile mappedFile;

        /// <summary>
        /// 메모리 맵드 파일 뷰 수용 및 엑세스 Class
        /// </summary>
        private MemoryMappedViewAccessor accessor;

        /// <summary>
        /// 태그 오프셋 Dictionary : Key - 태그 식별자 | Value - 버퍼 오프셋
        /// </summary>
        private Dictionary<int, int> offsets;

        /// <summary>
        /// 메모리 매핑 파일 초기화 상태
        /// </summary>
        private bool isOpen;
        #endregion

        #region ▶ 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public TagTable()
        {
            // 설정
            this.headerSize = Marshal.SizeOf(typeof(TableHeader));
            // Marshalled sizes include alignment padding, so they are taken from Marshal.SizeOf
            // rather than summed by hand. The three header ints give 12 bytes, so records begin at
            // offset 12. A record's fields add up to 84 bytes, and the 8-byte alignment of the
            // value union pads that to 88, the stride between records.
            this.recordSize = Marshal.SizeOf(typeof(TagRecord));

            this.fileName = String.Empty;
            this.mappedFile = null;
            // offsets stays null until LoadAddressMap runs, which Open does before setting isOpen.
            this.offsets = null;
            this.accessor = null;
            this.isOpen = false;
        }
        #endregion

        #region ▶ 프로퍼티

        /// <summary>
        /// 메모리 매핑 파일 초기화 상태
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            // The read methods test mappedFile and accessor, not this flag, so setting it from
            // outside changes nothing they do.
            set { this.isOpen = value; }
        }

        #endregion

        #region ▶ 메서드

        #region # 메모리 매핑 파일 초기화 - Open()
        /// <summary>
        /// 메모리 매핑 파일 초기화
        /// </summary>
        /// <param name="fileName">메모리 매핑 파일 이름</param>
        public void Open(string fileName)
        {
            // 파일 명칭을 기억해둔다.
            this.fileName = fileName;

            // MemoryMappedFile 초기화
            this.mappedFile = MemoryMappedFile.OpenExisting(string.Format(@"Bit_SwPLC_{0}", this.fileName));

            // ViewAccessor 설정
            this.accessor = this.mappedFile.CreateViewAccessor();

            // 식별자<->오프셋 정보 읽기
            this.LoadAddressMap();

            // 상태값 갱신
            this.isOpen = true;
        }
        #endregion

        #region # 메모리 매핑 파일 해제 - Close()
        /// <summary>
        /// 메모리 매핑 파일 해제
        /// </summary>
        public void Close()
        {
            // Each Dispose has its own try, so a failure releasing the view still lets the mapping
            // be released. The view goes first because it was created from the mapping. isOpen is
            // cleared in every case. The offset map is kept, but reads still throw because
            // accessor is null.
            try
            {
                // 뷰 해제
                if (this.accessor != null) { this.accessor.Dispose(); this.accessor = null; }
            } catch { }

            try
            {
                // 메모리 매핑 파일 핸들 해제
                if (this.mappedFile != null) { this.mappedFile.Dispose(); this.mappedFile = null; }
            } catch { }

            // 상태값 갱신
            this.isOpen = false;
        }
        #endregion

        #region # 식별자<->오프셋 메모리 맵드 파일 정보 읽어들임 - LoadAddressMap()
        /// <summary>
        /// 식별자<->오프셋 메모리 맵드 파일 정보 읽어들임
        /// </summary>
        public void LoadAddressMap()
        {
            // 전체 구조체 초기화
            this.offsets = new Dictionary<int, int>();

            // 초기화 여부 확인
            if (this.mappedFile == null || this.accessor == null) { throw (new Exception()); }

            // 헤더 읽기
            TableHeader header;
            // The header sits at offset 0 of the view, and records follow directly after it at
            // headerSize.
            this.accessor.Read<TableHeader>(0, out header);

            // 태그 레코드
            TagRecord record;

            // 이전 태그 식별자
            int lastTagId = 0;

            // 현재 레코드 순번
            int index = 0;

            // 읽기 기본 위치
            int offset = this.headerSize;

            // RecordCount comes from the shared memory; if it reaches past the end of the view,
            // Read throws ArgumentException.
            while (index < header.RecordCount)
            {
                // 구조체 읽기
                this.accessor.Read<TagRecord>(offset, out record);

                // All records of one array tag lie next to each other under the same TagId. Only
                // the first one's offset is kept, and later elements are reached by adding index *
                // recordSize. The index == 0 test is needed because lastTagId starts at 0, which
                // would otherwise skip a first record whose TagId is 0. An id that reappears after
                // a different id makes Add throw on the duplicate key.
                if (index == 0 || lastTagId != record.TagId)
                {
                    this.offsets.Add(record.TagId, offset);
                }

                lastTagId = record.TagId;

                index += 1;
                offset += this.recordSize;
            }
        }
        #endregion

        #region # 태그 값 읽기 - ReadValue()
        /// <summary>
        /// 태그 값 읽기
        /// </summary>
        /// <param name="tagId">태그 식별자</param>
        /// <param name="index">배열 요소 순번</param>
        /// <returns>태그 값</returns>
        public TagValue ReadValue(int tagId, int index)
        {
            // Reads depend on mappedFile and accessor, not on isOpen. After Close both are null,
            // so this throws. An unknown tagId throws KeyNotFoundException from the offsets
            // lookup.
            if (this.mappedFile == null || this.accessor == null) { throw (new Exception()); }

            // 오프셋 계산
            int offset = this.offsets[tagId] + index * this.recordSize;

            // 구조체 읽기
            TagRecord record;
            // Element i is the record at the tag's first offset plus i * recordSize. With a stride
            // of 88, element 2 of a tag whose first record sits at 12 is read at 188. index is not
            // checked against the tag's Length, so callers keep it within 0..Length-1. Beyond that
            // range the read lands on another tag's record, or past the view, where Read throws.
            this.accessor.Read<TagRecord>(offset, out record);

            // The raw union is returned; the caller chooses the field that matches the tag's data
            // type.
            return record.Value;
        }
        #endregion

        #region # 태그 값 개체 읽기 - ReadObject()
        /// <summary>
        /// 데이터 타입에 맞는 태그 값 읽기
        /// </summary>
        /// <param name="tagId">태그 식별자</param>
        /// <param name="index">배열 요소 순번</param>
        /// <returns>출력 값</returns>
        public object ReadObject(int tagId, int index)
        {
            if (this.mappedFile == null || this.accessor == null) { throw (new Exception()); }

            // 오프셋 계산
            int offset = this.offsets[tagId] + index * this.recordSize;

            // 구조체 읽기
            TagRecord record;
            this.accessor.Read<TagRecord>(offset, out record);

            // 결과값 변수
            object result;

            // The data type picks which view of the 8-byte value union is read. SINT8 and UINT8
            // both come back as byte, so a signed 8-bit value of -1 is returned as 255.
            switch ((SwPlcComSdk.SwPlcDataType)record.DataType)
            {
                case SwPlcComSdk.SwPlcDataType.SINT16:
                    result = record.Value.ShortValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT16:
                    result = record.Value.UShortValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.INT32:
                    result = record.Value.IntValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT32:
                    result = record.Value.UIntValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.INT64:
                    result = record.Value.LongValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT64:
                    result = record.Value.ULongValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.FLOAT:
                    result = record.Value.FloatValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.DOUBLE:
                    result = record.Value.DoubleValue;
                    break;
                case SwPlcComSdk.SwPlcDataType.SINT8:
                case SwPlcComSdk.SwPlcDataType.UINT8:
                    result = record.Value.ByteValue;
                    break;
                // Any other type code is read as an int from the union's first 4 bytes.
                default:
                    result = record.Value.IntValue;
                    break;
            }

            // 결과 반환
            return result;
        }
        #endregion

        #region # 태그 배열 읽기 - ReadArray()
        /// <summary>
        /// 태그 배열 읽기
        /// </summary>
        /// <param name="tagId">태그 식별자</param>
        /// <returns>출력 값 배열</returns>
        public object ReadArray(int tagId)
        {
            if (this.mappedFile == null || this.accessor == null) { throw (new Exception()); }

            // 결과값 변수
            object result = null;

            // 첫 요소 오프셋
            int offset = this.offsets[tagId];

            // 구조체 읽기
            TagRecord record;
            // The first element's record supplies the element count and data type for the whole
            // array.
            this.accessor.Read<TagRecord>(offset, out record);

            // 배열 요소 개수
            int count = record.Length;

            // 데이터 타입
            SwPlcComSdk.SwPlcDataType dataType = (SwPlcComSdk.SwPlcDataType)record.DataType;

            #region # 결과값 배열 생성
            // A negative Length from the record makes the array creation throw OverflowException.
            switch (dataType)
            {
                case SwPlcComSdk.SwPlcDataType.SINT16:
                    result = new short[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT16:
                    result = new ushort[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.INT32:
                    result = new int[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT32:
                    result = new uint[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.INT64:
                    result = new long[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.UINT64:
                    result = new ulong[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.FLOAT:
                    result = new float[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.DOUBLE:
                    result = new double[count];
                    break;
                case SwPlcComSdk.SwPlcDataType.SINT8:
                case SwPlcComSdk.SwPlcDataType.UINT8:
                    result = new byte[count];
                    break;
                default:
                    result = new int[count];
                    break;
            }
            #endregion

            #region # 결과값에 대입
            int index = 0;
            // A Length of 0 returns an empty array without further reads.
            while (index < count)
            {
                // 요소 오프셋
                offset = this.offsets[tagId] + index * this.recordSize;

                // 구조체 읽기
                this.accessor.Read<TagRecord>(offset, out record);

                // The type is read again from each element's record, but the array was created
                // from the first element's type. Every element must therefore share that type, or
                // the cast below throws InvalidCastException.
                dataType = (SwPlcComSdk.SwPlcDataType)record.DataType;

                switch (dataType)
                {
                    case SwPlcComSdk.SwPlcDataType.SINT16:
                        ((short[])result)[index] = record.Value.ShortValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.UINT16:
                        ((ushort[])result)[index] = record.Value.UShortValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.INT32:
                        ((int[])result)[index] = record.Value.IntValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.UINT32:
                        ((uint[])result)[index] = record.Value.UIntValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.INT64:
                        ((long[])result)[index] = record.Value.LongValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.UINT64:
                        ((ulong[])result)[index] = record.Value.ULongValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.FLOAT:
                        ((float[])result)[index] = record.Value.FloatValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.DOUBLE:
                        ((double[])result)[index] = record.Value.DoubleValue;
                        break;
                    case SwPlcComSdk.SwPlcDataType.SINT8:
                    case SwPlcComSdk.SwPlcDataType.UINT8:
                        ((byte[])result)[index] = record.Value.ByteValue;
                        break;
                    default:
                        ((int[])result)[index] = record.Value.IntValue;
                        break;
                }

                index += 1;
            }
            #endregion

            // 결과 반환
            return result;
        }
        #endregion

        #region # 태그 오프셋 읽기 - ReadOffset()
        /// <summary>
        /// 태그 레코드의 오프셋 값 읽기
        /// </summary>
        /// <param name="tagId">태그 식별자</param>
        /// <returns>오프셋</returns>
        public int ReadOffset(int tagId)
        {
            // Returns the Offset field stored inside the record, which is a separate value from
            // the record's position in the view held in offsets.
            if (this.mappedFile == null || this.accessor == null) { throw (new Exception()); }

            // 오프셋 가져오기
            int offset = this.offsets[tagId];

            // 구조체 읽기
            TagRecord record;
            this.accessor.Read<TagRecord>(offset, out record);

            // Return
            return record.Offset;
        }
        #endregion

        #endregion
    }
}
